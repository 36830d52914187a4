using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Program.
/// The host's part: registers the levels, loads level 0 and plays it from typed commands, one a line.
/// </summary>
public static class Program
{
	public const float frameTime = 0.02f;	//Length of a frame in seconds

	#region Public Methods

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Play(line);
		}
	}

	/// <summary>
	/// Registers the two levels and loads level 0.
	/// </summary>
	public static void Start()
	{
		Host.Start(() => Level.Build(0), () => Level.Build(1));
	}

	/// <summary>
	/// Runs one command: move, press, release, click, wait or look.
	/// </summary>
	public static void Play(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		Vector3 point;
		switch (words[0])
		{
			case "move":
				if (!Point(words, out point)) return;
				Move(point);
				break;
			case "press":
				if (!Point(words, out point)) return;
				Move(point);
				Host.Press("Fire1");
				Host.Frame(frameTime);
				break;
			case "release":
				Host.Release("Fire1");
				Host.Frame(frameTime);
				break;
			case "click":
				if (words.Length != 2)
				{
					Console.WriteLine("Usage: click NAME");
					return;
				}
				if (!Point(words, out point)) return;
				Play("press " + words[1]);
				Play("release");
				break;
			case "wait":
				if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
				{
					Console.WriteLine("Usage: wait S");
					return;
				}
				int frames = (int)Math.Round(seconds / frameTime);
				for (int i = 0; i < frames; i++) Host.Frame(frameTime);
				break;
			case "look":
				Look();
				break;
			default:
				Console.WriteLine("Unknown command: " + words[0]);
				break;
		}
	}

	#endregion
	#region Private Methods

	/// <summary>
	/// The world point of "X Y" or of an object's name; says so when there is none.
	/// </summary>
	private static bool Point(string[] words, out Vector3 point)
	{
		point = Vector3.zero;
		if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
			&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
		{
			point = new Vector3(x, y);
			return true;
		}
		GameObject target = words.Length == 2 ? GameObject.Find(words[1]) : null;
		if (target == null)
		{
			Console.WriteLine("No object named " + string.Join(" ", words.Skip(1)));
			return false;
		}
		point = target.transform.position;
		return true;
	}

	/// <summary>
	/// Puts the mouse on a world point and runs one frame.
	/// </summary>
	private static void Move(Vector3 point)
	{
		Camera cam = GameObject.FindGameObjectWithTag(Tags.mainCamera).GetComponent<Camera>();
		Vector3 screen = cam.WorldToScreenPoint(new Vector3(point.x, point.y));
		Host.MoveMouse(new Vector3(screen.x, screen.y));
		Host.Frame(frameTime);
	}

	/// <summary>
	/// One line per object active in hierarchy, then the cursor.
	/// </summary>
	private static void Look()
	{
		foreach (GameObject o in Host.activeObjects)
		{
			string shows = "";
			SpriteRenderer sr = o.GetComponent<SpriteRenderer>();
			Text text = o.GetComponent<Text>();
			Image image = o.GetComponent<Image>();
			if (sr != null && sr.sprite != null) shows += " " + sr.sprite.name;
			if (text != null) shows += " \"" + text.text + "\" size " + text.fontSize;
			if (image != null) shows += " " + (image.sprite != null ? image.sprite.name : "image") + " alpha " + image.color.a.ToString("0.##", CultureInfo.InvariantCulture);
			Vector3 p = o.transform.position;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}){3}", o.name, p.x, p.y, shows));
		}
		Console.WriteLine("cursor: " + (Host.cursor != null ? Host.cursor.name : "normal"));
	}

	#endregion
}
