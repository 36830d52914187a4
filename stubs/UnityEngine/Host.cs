// A plain stand-in for the Unity engine: the engine's part between the scripts (messages, frames, coroutines,
// mouse, level loads), and the few members the host (example, tests) drives it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	/// <summary>
	/// The engine's state and frame loop. Its public members are the host's, not the engine's API.
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// A running coroutine: resumed in the first later frame at or past its time.
		/// </summary>
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double time;
			public int frame;
			public bool done;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Image> fades = new List<Image>();
		internal static int pending = -1;	//Level asked for during the frame
		private static List<Routine> routines = new List<Routine>();
		private static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		private static Action[] levels = new Action[0];
		private static bool building;		//Awake is held back while a level is built
		private static GameObject hovered;	//Object under the mouse
		private static double time;
		private static int frame;

		#region Host Members

		/// <summary>
		/// Clears everything, registers one builder a level and loads level 0.
		/// </summary>
		public static void Start(params Action[] builders)
		{
			objects.ForEach(Object.Destroy);
			Flush();
			routines.Clear();
			fades.Clear();
			Input.held.Clear();
			Cursor.texture = null;
			hovered = null;
			pending = -1;
			levels = builders;
			Load(0);
		}

		/// <summary>
		/// Runs one frame of that many seconds.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			frame++;
			Input.NextFrame();

			for (int i = 0; i < components.Count; i++)
			{
				if (components[i] is MonoBehaviour b && b.awoken && !b.started && Live(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			Mouse();
			for (int i = 0; i < components.Count; i++)
			{
				if (components[i] is MonoBehaviour b && b.started && Live(b)) Send(b, "Update");
			}
			for (int i = 0; i < routines.Count; i++)
			{
				Routine r = routines[i];
				if (!Live(r.owner)) r.done = true;
				else if (r.frame < frame && time + 1e-4 >= r.time) r.done = !Step(r);
			}
			routines.RemoveAll(r => r.done);
			fades.RemoveAll(image => image.destroyed || image.Fade(deltaTime));
			Flush();

			if (pending >= 0)
			{
				int level = pending;
				pending = -1;
				Load(level);
			}
		}

		/// <summary>
		/// Puts the mouse at a point in screen pixels.
		/// </summary>
		public static void MoveMouse(Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
		}

		public static void Press(string button)
		{
			Input.held.Add(button);
			Input.pressed.Add(button);
		}

		public static void Release(string button)
		{
			Input.held.Remove(button);
			Input.released.Add(button);
		}

		/// <summary>
		/// The cursor's texture; null is the normal cursor.
		/// </summary>
		public static Texture2D cursor { get { return Cursor.texture; } }

		/// <summary>
		/// The objects active in hierarchy, in the order they were made.
		/// </summary>
		public static IEnumerable<GameObject> activeObjects { get { return objects.Where(o => o.activeInHierarchy); } }

		#endregion
		#region Engine

		/// <summary>
		/// Awakes each behaviour, in the order added, the first time its object is active in hierarchy.
		/// </summary>
		internal static void Wake()
		{
			if (building) return;
			for (int i = 0; i < components.Count; i++)
			{
				if (components[i] is MonoBehaviour b && !b.awoken && Live(b))
				{
					b.awoken = true;
					Send(b, "Awake");
				}
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
		}

		/// <summary>
		/// The live colliders, in the order added.
		/// </summary>
		internal static List<Collider2D> Colliders()
		{
			return components.OfType<Collider2D>().Where(Live).ToList();
		}

		/// <summary>
		/// Runs a coroutine to its next yield; false once it has ended.
		/// </summary>
		private static bool Step(Routine r)
		{
			if (!r.body.MoveNext()) return false;
			r.time = time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			r.frame = frame;
			return true;
		}

		/// <summary>
		/// Destroys all but the kept objects and builds the level, its Awakes held back until it is built.
		/// </summary>
		private static void Load(int level)
		{
			if (level < 0 || level >= levels.Length)
			{
				Debug.LogError("Level " + level + " doesn't exist");
				return;
			}
			foreach (GameObject o in objects)
			{
				if (o.transform.parent == null && !o.kept) Object.Destroy(o);
			}
			Flush();
			Application.loadedLevel = level;
			building = true;
			levels[level]();
			building = false;
			Wake();
		}

		/// <summary>
		/// Sends OnMouseExit, OnMouseEnter and OnMouseOver for the collider nearest the camera under the mouse.
		/// </summary>
		private static void Mouse()
		{
			GameObject over = null;
			GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
			if (camera != null)
			{
				Vector3 p = camera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
				float nearest = float.MaxValue;
				foreach (Collider2D c in Physics2D.OverlapAreaAll(p, p))
				{
					// On a tie the one added last wins.
					if (c.transform.position.z <= nearest)
					{
						nearest = c.transform.position.z;
						over = c.gameObject;
					}
				}
			}
			if (over != hovered)
			{
				if (hovered != null && !hovered.destroyed) SendAll(hovered, "OnMouseExit");
				hovered = over;
				if (over != null) SendAll(over, "OnMouseEnter");
			}
			if (over != null) SendAll(over, "OnMouseOver");
		}

		private static void SendAll(GameObject o, string message)
		{
			foreach (Component c in o.components.ToArray())
			{
				if (c is MonoBehaviour b && !b.destroyed) Send(b, message);
			}
		}

		/// <summary>
		/// Calls the behaviour's method of that name, public or private, if it has one. What it throws is logged.
		/// </summary>
		private static void Send(MonoBehaviour b, string message)
		{
			(Type, string) key = (b.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method))
			{
				method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			try
			{
				method?.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		private static bool Live(Component c)
		{
			return !c.destroyed && c.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// What was destroyed goes.
		/// </summary>
		private static void Flush()
		{
			foreach (GameObject o in objects)
			{
				o.components.RemoveAll(c => c.destroyed);
				if (o.destroyed && o.transform.parent != null) o.transform.parent.children.Remove(o.transform);
			}
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
		}

		#endregion
	}
}
