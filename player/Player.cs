// The start: registers the scenes and assets, loads the scene named on the command line (default
// MainPage) and runs frames as standard input says, one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.LoadScene(args.Length > 0 ? args[0] : "MainPage");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame();
	}

	/// <summary>touch ID X Y, lift ID, tap NAME, key KEYCODE, wait SECONDS, show [NAME], # comment.</summary>
	public static void Run(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		switch (w[0])
		{
			case "touch": Input.Press(int.Parse(w[1]), Number(w[2]), Number(w[3])); Frames(1); break;
			case "lift": Input.Lift(int.Parse(w[1])); Frames(1); break;
			case "key": Input.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Frames(1); break;
			case "wait": Frames((int)Math.Round(Number(w[1]) * 60)); break;
			case "tap": Tap(w[1]); break;
			case "show":
				if (w.Length == 1) { foreach (GameObject g in Engine.Roots) Show(g, ""); }
				else if (GameObject.Find(w[1]) != null) Show(GameObject.Find(w[1]), "");
				else Console.WriteLine("no object " + w[1]);
				break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	/// <summary>A finger down and up on the screen point where the camera above it shows it.</summary>
	static void Tap(string name)
	{
		GameObject g = GameObject.Find(name);
		Camera view = g == null ? null : Camera.Above(g.transform);
		if (view == null)
		{
			Console.WriteLine("no object " + name + " on a screen");
			return;
		}
		Vector3 p = view.WorldToScreenPoint(g.transform.position);
		Input.Press(9, p.x, p.y);
		Frames(1);
		Input.Lift(9);
		Frames(1);
	}

	static void Show(GameObject g, string indent)
	{
		string line = indent + g.name + " pos " + g.transform.position + " scale " + g.transform.lossyScale;
		tk2dSprite sprite = g.GetComponent<tk2dSprite>();
		if (sprite != null) line += " sprite " + sprite.spriteName;
		tk2dTextMesh text = g.GetComponent<tk2dTextMesh>();
		if (text != null) line += " text \"" + text.text + "\" color " + text.color;
		tk2dClippedSprite clipped = g.GetComponent<tk2dClippedSprite>();
		if (clipped != null) line += " clip " + clipped.ClipRect + " color " + clipped.color;
		if (g.renderer != null) line += " color " + g.renderer.material.color;
		UITexture texture = g.GetComponent<UITexture>();
		if (texture != null && texture.mainTexture != null) line += " texture " + texture.mainTexture.width + "x" + texture.mainTexture.height;
		Console.WriteLine(line);
		for (int i = 0; i < g.transform.childCount; i++) Show(g.transform.GetChild(i).gameObject, indent + "  ");
	}
}
