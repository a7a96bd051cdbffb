// A stand-in for the scene files of levels "menu" and "game", which Unity would load: it builds them in code with
// what the scripts reference and no more. Textures, styles and clips are blank placeholders named after their fields.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Build(string level)
	{
		if (level == "menu")
		{
			Fill(Add("menu").AddComponent<menu>());
			return;
		}
		GameObject cam = Add("Main Camera");
		cam.transform.position = new Vector3(0, 150, -1440);
		cam.transform.localEulerAngles = new Vector3(5, 0, 0);
		cam.AddComponent<AudioSource>();
		Controller controller = cam.AddComponent<Controller>();
		Fill(controller);

		controller.ball_pre = new GameObject("ball");
		controller.ball_pre.AddComponent<Rigidbody>();
		controller.ball_pre.AddComponent<Ball>();
		controller.pin_pre = new GameObject("pins");
		for (int i = 0; i < 10; i++)
		{
			GameObject pin = new GameObject("pin");
			pin.AddComponent<Rigidbody>();
			pin.transform.localEulerAngles = new Vector3(270, 0, 0);
			pin.transform.parent = controller.pin_pre.transform;
		}
		controller.machine1 = Add("machine1");
		controller.machine2 = Add("machine2");
		controller.ball_mat = new Material { name = "ball_mat" };
		Add("pit").AddComponent<Base_down>();
	}

	static GameObject Add(string name)
	{
		GameObject obj = new GameObject(name);
		Engine.Add(obj);
		return obj;
	}

	static void Fill(MonoBehaviour script)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.FieldType == typeof(GUIStyle))
				f.SetValue(script, new GUIStyle { name = f.Name });
			else if (f.FieldType == typeof(AudioClip))
				f.SetValue(script, new AudioClip { name = f.Name });
			else if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Texture2D))
				f.SetValue(script, Texture(f.FieldType == typeof(Texture) ? new Texture() : new Texture2D(), f.Name));
			else if (f.FieldType == typeof(Texture[]))
			{
				Texture[] textures = (Texture[])f.GetValue(script);
				for (int i = 0; i < textures.Length; i++)
					textures[i] = Texture(new Texture(), f.Name + i);
			}
		}
	}

	static Texture Texture(Texture texture, string name)
	{
		texture.name = name;
		// Every texture here is 256 by 128, whatever it stands for, whereas a Unity texture
		// reports the size of its own image.
		texture.width = 256;
		texture.height = 128;
		return texture;
	}
}
