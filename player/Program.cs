// The start: does the engine's part for the game's scripts. It registers the scenes and prefabs (built in
// code, see Scenes*.cs and Prefabs.cs), loads the title scene, then reads commands from standard input,
// one a line, and runs frames until the input ends or the game quits.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main()
	{
		Boot();
		Run(Console.In);
		return 0;
	}

	// A fresh world at the title screen.
	public static void Boot()
	{
		Engine.Reset();
		Scenes.Register();
		Prefabs.Register();
		Engine.LoadScene(Scenes.Title);
		Engine.RunFrames(1);
	}

	public static void Run(TextReader input)
	{
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null) Command(line);
	}

	public static void Command(string line)
	{
		string[] p = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0 || p[0].StartsWith("#")) return;
		try
		{
			switch (p[0])
			{
				case "frames": Engine.RunFrames(int.Parse(p[1])); return;
				case "key": Press(Key(string.Join(" ", p.Skip(1)))); return;
				case "hold": Engine.KeyDown(Key(string.Join(" ", p.Skip(1)))); return;
				case "release": Engine.KeyUp(Key(string.Join(" ", p.Skip(1)))); return;
				case "click":
					Engine.MouseMove(new Vector2(Float(p[1]), Float(p[2])));
					Press(KeyCode.Mouse0);
					return;
				case "mouse": Engine.MouseMove(new Vector2(Float(p[1]), Float(p[2]))); return;
				case "press": PressButton(p[1]); return;
				case "set": SetValue(p[1], string.Join(" ", p.Skip(2))); return;
				case "send":
					Object(p[1]).SendMessage(p[2], p.Length > 3 ? Argument(string.Join(" ", p.Skip(3))) : null);
					Engine.RunFrames(1);
					return;
				case "move":
					Object(p[1]).transform.position = new Vector3(Float(p[2]), Float(p[3]), Float(p[4]));
					return;
				case "show": Console.Write(Show(string.Join(" ", p.Skip(1)))); return;
			}
			Console.WriteLine("error: unknown command: " + line);
		}
		catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is InvalidOperationException)
		{
			Console.WriteLine("error: " + e.Message + ": " + line);
		}
	}

	static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static object Argument(string s)
	{
		int i; float f;
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		return s;
	}

	static KeyCode Key(string name)
	{
		KeyCode k = Engine.ParseKey(name);
		if (k == KeyCode.None) throw new ArgumentException("unknown key " + name);
		return k;
	}

	// Press and release: down in one frame, up in the next.
	static void Press(KeyCode k)
	{
		Engine.KeyDown(k);
		Engine.RunFrames(1);
		Engine.KeyUp(k);
		Engine.RunFrames(1);
	}

	// An object by "a/b/c" path from a root, inactive ones included (what the screen would hold).
	public static GameObject Find(string path)
	{
		string[] parts = path.Trim('/').Split('/');
		foreach (GameObject g in Engine.RootObjects())
		{
			if (g.name != parts[0]) continue;
			Transform t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts.Skip(1)));
			if (t != null) return t.gameObject;
		}
		return null;
	}

	static GameObject Object(string path)
	{
		GameObject g = Find(path);
		if (g == null) throw new ArgumentException("no object " + path);
		return g;
	}

	static void PressButton(string path)
	{
		Button b = Object(path).GetComponent<Button>();
		if (b == null) throw new ArgumentException("no button at " + path);
		if (!b.gameObject.activeInHierarchy || !b.interactable) throw new ArgumentException("button not usable: " + path);
		b.OnPointerClick(null);
		Engine.RunFrames(1);
	}

	static void SetValue(string path, string value)
	{
		GameObject g = Object(path);
		Slider slider = g.GetComponent<Slider>();
		Toggle toggle = g.GetComponent<Toggle>();
		InputField field = g.GetComponent<InputField>();
		if (slider != null) slider.value = Float(value);
		else if (toggle != null) toggle.isOn = bool.Parse(value);
		else if (field != null) { field.text = value; field.DeactivateInputField(); }
		else throw new ArgumentException("no slider, toggle or input field at " + path);
		Engine.RunFrames(1);
	}

	// What the screen would show under PATH: active state, position, enabled texts, control values, images and drawn terrains.
	public static string Show(string path)
	{
		GameObject g = Object(path);
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(path + ": active=" + g.activeInHierarchy + " position=" + g.transform.position);
		foreach (Component c in g.GetComponentsInChildren<Component>(true))
		{
			if (!c.gameObject.activeInHierarchy) continue;
			string rel = RelativePath(g.transform, c.transform);
			if (c is Text && ((Text)c).enabled) sb.AppendLine("  " + rel + ": " + ((Text)c).text);
			else if (c is Slider) sb.AppendLine("  " + rel + ": value=" + ((Slider)c).value.ToString(CultureInfo.InvariantCulture));
			else if (c is Toggle) sb.AppendLine("  " + rel + ": isOn=" + ((Toggle)c).isOn);
			else if (c is InputField) sb.AppendLine("  " + rel + ": input=" + ((InputField)c).text);
			else if (c is RawImage && ((RawImage)c).texture != null) sb.AppendLine("  " + rel + ": image=" + ((RawImage)c).texture.name);
			else if (c is Terrain) sb.AppendLine("  " + rel + ": terrain enabled=" + ((Terrain)c).enabled);
			// A turned or faded image: a gauge's needle (degrees, clockwise), a dimmed icon.
			else if (c is Image && (c.transform.localRotation != Quaternion.identity || ((Image)c).color.a < 1f))
				sb.AppendLine("  " + rel + ": angle=" + Mathf.Round(Mathf.Repeat(180f - c.transform.localRotation.eulerAngles.z, 360f) - 180f) + " alpha=" + ((Image)c).color.a.ToString(CultureInfo.InvariantCulture));
		}
		return sb.ToString();
	}

	static string RelativePath(Transform root, Transform t)
	{
		string s = "";
		for (; t != root && t != null; t = t.parent) s = s.Length == 0 ? t.name : t.name + "/" + s;
		return s.Length == 0 ? "." : s;
	}
}
