// Plays the engine's part: loads level "menu", then turns each typed command into frames of input and physics
// contacts. Coordinates are screen pixels from the top left.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Load("menu");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Run(line);
	}

	public static void Load(string level)
	{
		Application.LoadLevel(level);
		Frame();
		Frame();
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
		switch (words[0])
		{
			case "click":
				Touch(n[0], n[1], n[0], n[1], 1);
				break;
			case "swipe":
				Touch(n[0], n[1], n[2], n[3], n.Length > 4 ? (int)n[4] : 5);
				break;
			case "type":
				Input.inputString = line.TrimStart().Substring(5).Replace("\\b", "\b");
				Frame();
				break;
			case "escape":
				Input.escape = true;
				Frame();
				break;
			case "hit":
				foreach (GameObject pin in n.Select(Pin).Where(p => p != null && p.transform.localEulerAngles.x == 270))
				{
					pin.transform.localEulerAngles = Vector3.zero;
					Engine.Contact(GameObject.Find("ball(Clone)"), pin);
				}
				Frame();
				break;
			case "pit":
				if (words[1] == "ball")
					Engine.Contact(GameObject.Find("ball(Clone)"), GameObject.Find("pit"));
				foreach (GameObject pin in n.Where(p => p > 0).Select(Pin).Where(p => p != null))
					Engine.Contact(pin, GameObject.Find("pit"));
				Frame();
				break;
			case "wait":
				for (int i = 0; i < Math.Round(n[0] / Engine.step); i++)
					Frame();
				break;
			case "show":
				Console.WriteLine(string.Join("\n", GUI.drawn));
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	// Pin N of the rack, in rack order; null once it is gone.
	static GameObject Pin(float n)
	{
		return GameObject.Find("pins(Clone)").transform.GetChild((int)n - 1).gameObject;
	}

	// Down at the first point, held while moving evenly to the second over that many frames, up there, and one
	// frame more, so that what the release did is drawn, a new level included.
	static void Touch(float x1, float y1, float x2, float y2, int frames)
	{
		Input.down = true;
		for (int i = 0; i <= frames; i++)
		{
			Input.held = true;
			Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / frames, Screen.height - (y1 + (y2 - y1) * i / frames), 0);
			Frame();
		}
		Input.up = true;
		Frame();
		Frame();
	}

	static void Frame()
	{
		Engine.Frame();
		Input.down = Input.held = Input.up = Input.escape = false;
		Input.inputString = "";
	}
}
