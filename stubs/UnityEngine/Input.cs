// A plain stand-in for the Unity engine, written from what src/ calls: time, input, screen, cursor, levels and log.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// The length of the current frame, in seconds.
		/// </summary>
		public static float deltaTime { get; internal set; }
	}

	/// <summary>
	/// Buttons and mouse, as the host sets them. Down and up are true only in the first frame after the change.
	/// </summary>
	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		internal static HashSet<string> pressed = new HashSet<string>(), released = new HashSet<string>();

		/// <summary>
		/// In screen pixels.
		/// </summary>
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetButton(string button)
		{
			return held.Contains(button);
		}

		public static bool GetButtonDown(string button)
		{
			return down.Contains(button);
		}

		public static bool GetButtonUp(string button)
		{
			return up.Contains(button);
		}

		/// <summary>
		/// At the start of a frame: what changed since the last one becomes this frame's down and up.
		/// </summary>
		internal static void NextFrame()
		{
			down = pressed;
			up = released;
			pressed = new HashSet<string>();
			released = new HashSet<string>();
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
	}

	public enum CursorMode
	{
		Auto,
		ForceSoftware
	}

	public static class Cursor
	{
		internal static Texture2D texture;

		/// <summary>
		/// Keeps the texture for the host to read; null is the normal cursor.
		/// </summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
		{
			Cursor.texture = texture;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// The level is loaded at the end of the current frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Host.pending = index;
		}
	}

	/// <summary>
	/// The log goes to standard output; errors to standard error.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			System.Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			System.Console.Error.WriteLine(message);
		}
	}
}
