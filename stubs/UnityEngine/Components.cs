// A plain stand-in for the Unity engine, written from what src/ calls: camera, colliders and what an object shows.
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// An orthographic camera.
	/// </summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;

		/// <summary>
		/// World units per screen pixel.
		/// </summary>
		private float scale { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * scale, c.y + (p.y - Screen.height / 2f) * scale, c.z + p.z);
		}

		/// <summary>
		/// Host member: the inverse of ScreenToWorldPoint.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / scale + Screen.width / 2f, (p.y - c.y) / scale + Screen.height / 2f, p.z - c.z);
		}
	}

	public abstract class Collider2D : Component
	{
		public abstract Bounds bounds { get; }
	}

	/// <summary>
	/// A box centred on the object, its size scaled by the object's scale.
	/// </summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		public override Bounds bounds
		{
			get { return new Bounds(transform.position, new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y)); }
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// Every live collider whose box overlaps or touches the rectangle, in the order added.
		/// </summary>
		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB)
		{
			float left = System.Math.Min(pointA.x, pointB.x), right = System.Math.Max(pointA.x, pointB.x);
			float bottom = System.Math.Min(pointA.y, pointB.y), top = System.Math.Max(pointA.y, pointB.y);
			return Host.Colliders().Where(c => c.bounds.min.x <= right && c.bounds.max.x >= left && c.bounds.min.y <= top && c.bounds.max.y >= bottom).ToArray();
		}
	}

	/// <summary>
	/// Blank placeholder art: only a name.
	/// </summary>
	public class Sprite : Object
	{
	}

	/// <summary>
	/// Blank placeholder art: only a name.
	/// </summary>
	public class Texture2D : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
	}

	public class Animator : Component
	{
		private string trigger;

		/// <summary>
		/// Notes the trigger; there is no animation to play.
		/// </summary>
		public void SetTrigger(string name)
		{
			trigger = name;
		}
	}
}
