// The host's part: does what Unity would do for the game's scripts. It fills the scene table,
// loads MainMenu and reads the player's commands from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Every frame the host runs lasts 0.02 s of unscaled time; the wait command converts seconds
	/// into a number of these frames.
	/// </summary>
	const float FrameTime = 0.02f;

	public static void Main()
	{
		// The scene table must be filled before Run loads MainMenu; otherwise Engine.LoadScene
		// prints its build-settings error and loads nothing.
		Scenes.Register();
		Run(Console.In, Console.Out);
	}

	/// <summary>Loads MainMenu and runs the commands until quit, the end of input or Application.Quit.</summary>
	public static void Run(TextReader input, TextWriter output)
	{
		// Engine.Output goes to the same writer as the command lines, so script logs and errors
		// appear in order among them.
		Engine.Output = output.WriteLine;
		Engine.LoadScene("MainMenu");
		output.WriteLine("scene MainMenu loaded");
		Commands(input, output);
	}

	/// <summary>Runs commands on the game as it stands.</summary>
	public static void Commands(TextReader input, TextWriter output)
	{
		string line;
		// QuitRequested is checked before the next line is read, so input after Application.Quit
		// is left unread.
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			List<string> words = Split(line);
			// Blank lines and lines starting with # are skipped without being repeated to the
			// output.
			if (words.Count == 0 || words[0].StartsWith("#"))
				continue;
			output.WriteLine("> " + line.Trim());
			// Leaving with quit does not set QuitRequested, so the Application.Quit line below is
			// not printed.
			if (words[0] == "quit")
				break;
			try
			{
				Command(words, output);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				output.WriteLine("bad command: " + e.Message);
			}
		}
		if (Engine.QuitRequested)
			output.WriteLine("Application.Quit: the game ends");
	}

	static void Command(List<string> w, TextWriter output)
	{
		// The scene name is taken before the command so that any load it causes can be reported
		// afterwards.
		string scene = Application.loadedLevelName;
		switch (w[0])
		{
			case "load":
				Application.LoadLevel(w[1]);
				// The frame is needed because Engine.Frame ends by loading any pending scene.
				Frames(1);
				break;
			case "frames":
				Frames(int.Parse(w[1]));
				break;
			case "wait":
				// The wait time is divided by 0.02 and rounded up, and the 0.001 absorbs float
				// error. For example, wait 1 gives about 50 - 0.001, which rounds up to 50 frames,
				// and wait 0.03 gives 1.499, which rounds up to 2.
				Frames((int)Math.Ceiling(Number(w[1]) / FrameTime - 0.001));
				break;
			case "send":
				GameObject target = GameObject.Find(w[1]);
				if (target == null)
					output.WriteLine("no active object " + w[1]);
				else if (w.Count > 3)
					target.SendMessage(w[2], w[3]);
				else
					target.SendMessage(w[2]);
				break;
			case "press":
				Input.Press(w[1]);
				break;
			case "hold":
				Input.SetAxis(w[1], Number(w[2]));
				break;
			case "tilt":
				// Only the x axis of the acceleration is set; y and z become 0.
				Input.acceleration = new Vector3(Number(w[1]), 0, 0);
				break;
			case "collide":
			case "trigger":
				GameObject go = Find(w[1]), other = Find(w[2]);
				if (go == null || other == null)
					output.WriteLine("no object " + (go == null ? w[1] : w[2]));
				else if (w[0] == "collide")
				{
					// The normal points from other towards go, and the contact point is other's
					// position. For example, go at (0,0,0) and other at (0,0,2) give the normal
					// (0,0,-1).
					Vector3 normal = (go.transform.position - other.transform.position).normalized;
					Engine.Report(go, "OnCollisionEnter", new Collision(other, new[] { new ContactPoint(other.transform.position, normal) }));
				}
				else if (other.GetComponent<Collider>() == null)
					output.WriteLine(w[2] + " has no Collider");
				else
					Engine.Report(go, "OnTriggerEnter", other.GetComponent<Collider>());
				break;
			case "ls":
				if (w.Count > 1)
				{
					GameObject root = Find(w[1]);
					if (root == null)
						output.WriteLine("no object " + w[1]);
					else
						List(root, "", output);
				}
				else
					foreach (GameObject root in Engine.RootObjects)
						List(root, "", output);
				break;
			case "show":
				GameObject shown = Find(w[1]);
				if (shown == null)
					output.WriteLine("no object " + w[1]);
				else
					Show(shown, output);
				break;
			default:
				output.WriteLine("unknown command " + w[0] + " (load, frames, wait, send, press, hold, tilt, collide, trigger, ls, show, quit)");
				break;
		}
		if (Application.loadedLevelName != scene)
			output.WriteLine("scene " + Application.loadedLevelName + " loaded");
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.QuitRequested; i++)
			Engine.Frame(FrameTime);
	}

	static float Number(string text)
	{
		// Invariant culture makes 0.5 parse the same under every locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>An active object by name or path, else any object by its path from a root, inactive ones too.</summary>
	public static GameObject Find(string path)
	{
		GameObject found = GameObject.Find(path);
		if (found != null)
			return found;
		// The path is split only at the first slash. For example, Canvas/MilestonesPanel/WinsText
		// gives the root Canvas and the rest MilestonesPanel/WinsText, which Transform.Find
		// resolves. Among same-named roots, the first one where that path resolves wins.
		string[] parts = path.Split(new[] { '/' }, 2);
		foreach (GameObject root in Engine.RootObjects)
			if (root.name == parts[0])
			{
				Transform t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
				if (t != null)
					return t.gameObject;
			}
		return null;
	}

	/// <summary>
	/// A quote toggles quoting and also starts a word, so "" yields an empty word. The quotes
	/// themselves are dropped, so a"b c" becomes the single word ab c.
	/// </summary>
	static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		StringBuilder word = null;
		bool quoted = false;
		foreach (char c in line)
		{
			if (c == '"')
			{
				quoted = !quoted;
				word = word ?? new StringBuilder();
			}
			else if (char.IsWhiteSpace(c) && !quoted)
			{
				if (word != null)
					words.Add(word.ToString());
				word = null;
			}
			else
				(word = word ?? new StringBuilder()).Append(c);
		}
		if (word != null)
			words.Add(word.ToString());
		return words;
	}

	static void List(GameObject go, string indent, TextWriter output)
	{
		output.WriteLine(indent + go.name + (go.activeSelf ? "" : " (inactive)"));
		for (int i = 0; i < go.transform.childCount; i++)
			List(go.transform.GetChild(i).gameObject, indent + "  ", output);
	}

	static void Show(GameObject go, TextWriter output)
	{
		output.WriteLine(go.name + " tag " + go.tag + (go.activeInHierarchy ? "" : " (inactive)") + " at " + go.transform.position + " rotation " + go.transform.eulerAngles);
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform)
				continue;
			List<string> values = new List<string>();
			if (c is MonoBehaviour)
			{
				// Fields are read from the script's class up to MonoBehaviour. Names containing
				// '<', such as auto-property backing fields, are skipped.
				for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.Name.Contains("<"))
							values.Add(f.Name + "=" + Format(f.GetValue(c)));
			}
			else
				foreach (PropertyInfo p in c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (p.GetIndexParameters().Length == 0)
						values.Add(p.Name + "=" + Format(p.GetValue(c)));
			if (c is Renderer r)
				values.Add("material=" + r.material);
			// Public fields are added only for components that are not scripts and whose fields
			// are declared in the engine's assembly.
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (!(c is MonoBehaviour) && f.DeclaringType.Assembly == typeof(Engine).Assembly)
					values.Add(f.Name + "=" + Format(f.GetValue(c)));
			output.WriteLine("  " + c.GetType().Name + (c is Animation ? " " + c : "") + (values.Count > 0 ? ": " + string.Join(", ", values) : ""));
		}
	}

	static string Format(object value)
	{
		// This uses the Object's bool conversion, so an object that converts to false prints as
		// null.
		if (value is UnityEngine.Object o)
			return o ? o.name : "null";
		if (value == null)
			return "null";
		// Floats show at most three decimals: 0.1 prints as 0.1, and 1.23456 prints as 1.235.
		if (value is float f)
			return f.ToString("0.###", CultureInfo.InvariantCulture);
		if (value is Array array)
		{
			List<string> items = new List<string>();
			foreach (object item in array)
				items.Add(Format(item));
			return "[" + string.Join(", ", items) + "]";
		}
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
