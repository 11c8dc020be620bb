// The start: registers the scenes, loads "opening", runs its first frame and plays an input script (a file, or standard input) line by
// line as the device would, printing every Debug.Log line and dialog. Stops at the script's end or at Application.Quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static Vector2 pointer;

	public static void Main(string[] args)
	{
		Scenes.Register();
		Host.LoadScene("opening");
		Host.Step();
		TextReader script = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		for (string line; !Host.QuitRequested && (line = script.ReadLine()) != null;)
		{
			try { Run(line); }
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is NullReferenceException)
			{
				Console.WriteLine($"? {line}: {e.Message}");
			}
		}
	}

	/// <summary>Plays one line of an input script.</summary>
	public static void Run(string line)
	{
		string command = line.Split('#')[0].Trim();
		if (command.Length > 0) Play(command.Split(' ', StringSplitOptions.RemoveEmptyEntries));
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>A pixel "X Y", or the centre of the active object named (name or path).</summary>
	static Vector2 Point(string[] words)
	{
		if (words.Length > 2) return new Vector2(Number(words[1]), Number(words[2]));
		GameObject target = GameObject.Find(words[1]) ?? throw new ArgumentException("no active object " + words[1]);
		return target.transform.position;
	}

	static void Frame(Vector2 at, bool pressed)
	{
		pointer = at;
		Host.SetPointer(at, pressed);
		Host.Step();
	}

	static void Play(string[] words)
	{
		switch (words[0])
		{
			case "wait": Host.Run(Number(words[1])); break;
			case "tap": Vector2 p = Point(words); Frame(p, true); Frame(p, false); break;
			case "press": case "drag": Frame(Point(words), true); break;
			case "release": Frame(pointer, false); break;
			case "pinch":
				float d = Number(words[1]), apart = 400 + d;
				Host.SetTouches(new Touch { position = new Vector2(400 - apart / 2, 240), deltaPosition = new Vector2(-d / 2, 0) },
					new Touch { position = new Vector2(400 + apart / 2, 240), deltaPosition = new Vector2(d / 2, 0) });
				Host.Step();
				Host.SetTouches();
				break;
			case "key":
				Host.SetKeys(Enum.Parse<KeyCode>(words[1]));
				Host.Step();
				Host.SetKeys();
				break;
			case "axis": Host.SetAxis(words[1], Number(words[2])); break;
			case "answer": DialogManager.Instance.Answer(words[1] == "yes"); break;
			case "send":
				GameObject target = GameObject.Find(words[1]) ?? throw new ArgumentException("no active object " + words[1]);
				if (words.Length > 3) target.SendMessage(words[2], Argument(words[3])); else target.SendMessage(words[2]);
				break;
			case "rotate": Screen.orientation = words[1] == "portrait" ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft; break;
			case "show": Console.Write(Show()); break;
			default: throw new ArgumentException("unknown command");
		}
	}

	/// <summary>true/false, a number, x,y, or else the name of an asset Resources holds (an animation event's object).</summary>
	static object Argument(string word)
	{
		if (bool.TryParse(word, out bool b)) return b;
		string[] xy = word.Split(',');
		if (xy.Length == 2) return new Vector2(Number(xy[0]), Number(xy[1]));
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		return Resources.Load<UnityEngine.Object>(word);
	}

	static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

	/// <summary>What the screen shows: the scene, the active texts, the player, the camera, the sounds.</summary>
	public static string Show()
	{
		var s = new StringWriter();
		s.WriteLine($"== scene {Host.Scene}, {Time.time:F2} s");
		foreach (GameObject g in Host.SceneObjects.Where(g => g.activeInHierarchy))
		{
			Text text = g.GetComponent<Text>();
			if (text != null) s.WriteLine($"  {PathOf(g.transform)}: \"{text.text.Replace("\n", " ")}\" {text.color}");
		}
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null) s.WriteLine($"  player at {player.transform.position}");
		Camera camera = Camera.main;
		if (camera != null) s.WriteLine($"  camera {camera.name}, field of view {camera.fieldOfView:F1}");
		var sounds = Host.SceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<AudioSource>()).SelectMany(a => a.Sounding());
		var grouped = sounds.GroupBy(n => n).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key);
		s.WriteLine($"  playing: {string.Join(", ", grouped)}; AudioListener.volume {AudioListener.volume}");
		return s.ToString();
	}
}
