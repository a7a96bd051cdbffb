// A plain stand-in for the Unity engine, which does not run here: only the members that the game's scripts
// call, behaving as Unity does where the scripts rely on it, and a frame loop (Engine) for the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object Clone() { return (Object)MemberwiseClone(); }

		// Copies a GameObject with its children and components, scripts included.
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject copy = (original as GameObject).Copy();
			copy.name += "(Clone)";
			Engine.Add(copy);
			return copy as T;
		}

		// Takes effect at the end of the frame, children included.
		public static void Destroy(Object obj) { Engine.pending.Add(obj); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// Finds a live object of the scene by name.
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }

		// Calls the method of that name, public or not, on every component that has it.
		public void SendMessage(string methodName, object value = null)
		{
			object[] args = value == null ? new object[0] : new[] { value };
			foreach (Component c in components.ToList())
				Engine.Call(c, methodName, args);
		}

		internal GameObject Copy()
		{
			GameObject g = (GameObject)Clone();
			g.components = new List<Component>();
			foreach (Component c in components)
			{
				Component n = (Component)c.Clone();
				n.gameObject = g;
				g.components.Add(n);
			}
			g.transform = g.GetComponent<Transform>();
			g.transform.children = new List<Transform>();
			foreach (Transform child in transform.children)
				child.gameObject.Copy().transform.parent = g.transform;
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localEulerAngles;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set { parentTransform = value; value.children.Add(this); }
		}

		public Transform GetChild(int index) { return children[index]; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Runs the routine up to its first yield at once; the rest runs in the frames after.
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(new Engine.Routine { owner = this, routine = routine }); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		// A force or torque acts for one fixed physics step of 0.02 s.
		public void AddForce(Vector3 force) { velocity = velocity + force * (0.02f / mass); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddTorque(float x, float y, float z) { angularVelocity = angularVelocity + new Vector3(x, y, z) * (0.02f / mass); }
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
	}

	public class GUIStyle
	{
		public string name;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && v == this; }
		public override int GetHashCode() { return (x, y, z).GetHashCode(); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t)); }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	// Only scale and translation, which is all that GUI.matrix is given.
	public struct Matrix4x4
	{
		internal Vector3 translation, scale;
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { translation = pos, scale = s }; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return Engine.step * timeScale; } }
	}

	public enum KeyCode { Escape }

	// Set by the host program each frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static string inputString = "";
		public static bool down, held, up, escape;

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyUp(KeyCode key) { return escape; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in a small file of key=value lines, so that they last from one run to the next.
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

		static Dictionary<string, int> Read()
		{
			return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt(string key, int defaultValue = 0) { return Read().TryGetValue(key, out int v) ? v : defaultValue; }

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Engine.level = name; }
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;
		// What the last repaint pass drew, for the host to print.
		public static List<string> drawn = new List<string>();
		internal enum Pass { Layout, MouseUp, Repaint }
		internal static Pass pass;
		internal static bool used;
		internal static Rect? focus;

		// The release point, with y from the top, through the inverse of the matrix.
		static bool Released(Rect r)
		{
			Vector2 p = new Vector2((Input.mousePosition.x - matrix.translation.x) / matrix.scale.x, (Screen.height - Input.mousePosition.y - matrix.translation.y) / matrix.scale.y);
			return pass == Pass.MouseUp && r.Contains(p);
		}

		static void Draw(string what, Rect r)
		{
			if (pass == Pass.Repaint)
				drawn.Add(FormattableString.Invariant($"{what} ({r.x:0.#},{r.y:0.#},{r.width:0.#},{r.height:0.#})"));
		}

		public static void DrawTexture(Rect position, Texture image) { Draw("texture " + image.name, position); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("label " + text, position); }

		// True in the mouse-up pass for the first button that holds the release point.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw("button " + style.name + (text == "" ? "" : " " + text), position);
			if (used || !Released(position))
				return false;
			return used = true;
		}

		// Takes the focus on a click, and the typed text while it has it; a backspace takes a character back.
		public static string TextField(Rect position, string text, GUIStyle style)
		{
			if (Released(position))
				focus = position;
			if (pass == Pass.Repaint && focus.Equals(position))
				foreach (char c in Input.inputString)
					text = c != '\b' ? text + c : text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
			Draw("textfield " + style.name + " " + text, position);
			return text;
		}
	}

	// The host's side of the engine: the scene's objects and one frame of the loop, at a fixed step of 1/60 s.
	public static class Engine
	{
		public const float step = 1f / 60;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pending = new List<Object>();
		internal static string level;
		internal static List<Routine> routines = new List<Routine>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float wait;
		}

		// Puts an object and its children into the scene.
		public static void Add(GameObject obj)
		{
			objects.Add(obj);
			foreach (Transform child in obj.transform.children)
				Add(child.gameObject);
		}

		internal static void Resume(Routine r)
		{
			if (!r.routine.MoveNext())
				return;
			r.wait = r.routine.Current is WaitForSeconds w ? w.seconds : 0;
			routines.Add(r);
		}

		// Reports a contact, as the physics would: OnCollisionEnter on the scripts of each, with the other.
		public static void Contact(GameObject a, GameObject b)
		{
			a.SendMessage("OnCollisionEnter", new Collision { gameObject = b });
			b.SendMessage("OnCollisionEnter", new Collision { gameObject = a });
		}

		static List<MonoBehaviour> Scripts() { return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList(); }

		public static void Frame()
		{
			foreach (MonoBehaviour s in Scripts().Where(s => !s.started))
			{
				s.started = true;
				Invoke(s, "Start");
			}
			foreach (MonoBehaviour s in Scripts())
				Invoke(s, "Update");

			foreach (Routine r in routines.ToList())
			{
				if (r.owner.gameObject.destroyed)
					routines.Remove(r);
				else if ((r.wait -= Time.deltaTime) <= 0)
				{
					routines.Remove(r);
					Resume(r);
				}
			}

			List<GUI.Pass> passes = new List<GUI.Pass> { GUI.Pass.Layout, GUI.Pass.Repaint };
			if (Input.up)
			{
				passes.Insert(1, GUI.Pass.MouseUp);
				GUI.focus = null;
			}
			GUI.used = false;
			GUI.drawn.Clear();
			foreach (GUI.Pass pass in passes)
			{
				GUI.pass = pass;
				foreach (MonoBehaviour s in Scripts())
					Invoke(s, "OnGUI");
			}

			foreach (Object o in pending.ToList())
				Kill(o);
			pending.Clear();

			if (level != null)
			{
				foreach (GameObject o in objects.ToList())
					Kill(o);
				routines.Clear();
				Application.loadedLevelName = level;
				level = null;
				Console.WriteLine("level: " + Application.loadedLevelName);
				Scenes.Build(Application.loadedLevelName);
			}
		}

		static void Invoke(MonoBehaviour s, string method)
		{
			if (!s.gameObject.destroyed)
				Call(s, method, new object[0]);
		}

		internal static void Call(Component c, string method, object[] args)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters().Length == args.Length)
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static void Kill(Object o)
		{
			o.destroyed = true;
			if (o is GameObject g)
			{
				objects.Remove(g);
				foreach (Transform child in g.transform.children)
					Kill(child.gameObject);
			}
		}
	}
}
