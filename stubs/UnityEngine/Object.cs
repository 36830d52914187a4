// A plain stand-in for the Unity engine, written from what src/ calls: objects, components and behaviours.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Anything the engine keeps: a name, and whether it was destroyed.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		#region Public Methods

		/// <summary>
		/// A component stops at once; an object goes with its children and components.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				foreach (Component c in go.components) c.destroyed = true;
				foreach (Transform child in go.transform.children) Destroy(child.gameObject);
			}
		}

		/// <summary>
		/// Keeps the object (and so its children) through level loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.kept = true;
		}

		#endregion
	}

	/// <summary>
	/// An object in the level: a transform, components, a tag and an active state.
	/// </summary>
	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();
		internal bool kept;

		/// <summary>
		/// Host member: a new active object at the origin.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
			AddComponent<Transform>();
		}

		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		#region Public Methods

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) Host.Wake();
		}

		/// <summary>
		/// Host member. A RectTransform takes the place of the plain Transform: add it before placing the object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			if (c is Transform t)
			{
				if (transform != null) transform.destroyed = true;
				transform = t;
			}
			components.Add(c);
			Host.components.Add(c);
			Host.Wake();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && c is T found) return found;
			}
			return default(T);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		/// <summary>
		/// The first object active in hierarchy with that tag, else null.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.objects.Find(o => o.activeInHierarchy && o.tag == tag);
		}

		/// <summary>
		/// Host member: the first object active in hierarchy with that name, else null.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Host.objects.Find(o => o.activeInHierarchy && o.name == name);
		}

		#endregion
	}

	/// <summary>
	/// A part of an object.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public bool CompareTag(string tag)
		{
			return gameObject.CompareTag(tag);
		}
	}

	/// <summary>
	/// Where an object is. Position is a world position; the parent carries activation and sibling order.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform>();

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		#region Public Methods

		public void SetParent(Transform newParent)
		{
			if (parent != null) parent.children.Remove(this);
			parent = newParent;
			if (parent != null) parent.children.Add(this);
		}

		public void SetAsFirstSibling()
		{
			if (parent == null) return;
			parent.children.Remove(this);
			parent.children.Insert(0, this);
		}

		/// <summary>
		/// Host member: the place among the parent's children.
		/// </summary>
		public int GetSiblingIndex()
		{
			return parent == null ? 0 : parent.children.IndexOf(this);
		}

		#endregion
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	/// <summary>
	/// A script: the engine sends it Awake, Start, Update and the mouse messages by name.
	/// </summary>
	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Host.StartCoroutine(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class SerializeField : System.Attribute
	{
	}

	/// <summary>
	/// Yielded by a coroutine to resume it after that many seconds of frames.
	/// </summary>
	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
