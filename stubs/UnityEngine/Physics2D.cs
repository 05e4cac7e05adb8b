// A plain stand-in for the Unity engine, written from what the game's scripts call: simple 2D
// physics with boxes, gravity, floors and walls, and contact messages. Not Unity's own code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public abstract Bounds bounds { get; }
		internal Rigidbody2D body { get { return GetComponent<Rigidbody2D>(); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		public override Bounds bounds
		{
			get
			{
				var s = transform.lossyScale;
				// Only position, scale and offset shape these bounds, so a rotated box keeps its
				// unrotated extent, unlike Unity, whose collider bounds enclose the rotated shape.
				return new Bounds(transform.position + Vector3.Scale(offset, s), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}
	}

	public class Collision2D
	{
		public GameObject gameObject { get; private set; }
		internal Collision2D(GameObject other) { gameObject = other; }
	}

	public static class LayerMask
	{
		// The project's layer settings.
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground" };

		public static int NameToLayer(string name) { return Array.IndexOf(layers, name); }

		public static int GetMask(params string[] names)
		{
			return names.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (mask, i) => mask | 1 << i);
		}
	}

	public static class Physics2D
	{
		const float Gravity = -9.81f;
		// Boxes this close count as touching, so a body resting on a floor stays in contact with it.
		const float Touch = 0.01f;
		internal static readonly Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			return Engine.Live<Collider2D>().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && Distance(c.bounds, point) <= radius);
		}

		static float Distance(Bounds b, Vector2 p)
		{
			float dx = Math.Max(0, Math.Max(b.min.x - p.x, p.x - b.max.x));
			float dy = Math.Max(0, Math.Max(b.min.y - p.y, p.y - b.max.y));
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}

		internal static void Simulate()
		{
			var colliders = Engine.Live<Collider2D>();
			var solids = colliders.Where(c => !c.isTrigger && c.body == null).ToList();
			foreach (var rb in Engine.Live<Rigidbody2D>())
			{
				rb.velocity.y += Gravity * rb.gravityScale * Time.deltaTime;
				rb.transform.position += (Vector3)rb.velocity * Time.deltaTime;
				var box = rb.GetComponent<Collider2D>();
				// Bodies are pushed out only of non-trigger colliders that have no body, and along
				// one axis, so two bodies pass through each other here, unlike Unity, where
				// dynamic bodies collide.
				if (box != null && !box.isTrigger && Engine.Live(box))
					foreach (var solid in solids)
						PushOut(rb, box.bounds, solid.bounds);
			}

			var now = new Dictionary<(Collider2D, Collider2D), bool>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && (a.body != null || b.body != null) && Overlap(a.bounds, b.bounds, Touch))
						now[a.id < b.id ? (a, b) : (b, a)] = a.isTrigger || b.isTrigger;
				}
			// Trigger pairs that part send nothing here, unlike Unity, which sends
			// OnTriggerExit2D, and no Stay messages are sent at all.
			foreach (var pair in contacts)
				if (!pair.Value && !now.ContainsKey(pair.Key))
					Tell(pair.Key.Item1, pair.Key.Item2, "OnCollisionExit2D");
			foreach (var pair in now)
				if (!contacts.ContainsKey(pair.Key) && Engine.Live(pair.Key.Item1) && Engine.Live(pair.Key.Item2))
					Tell(pair.Key.Item1, pair.Key.Item2, pair.Value ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
			contacts.Clear();
			foreach (var pair in now)
				contacts[pair.Key] = pair.Value;
		}

		static bool Overlap(Bounds a, Bounds b, float margin)
		{
			return a.min.x - b.max.x <= margin && b.min.x - a.max.x <= margin && a.min.y - b.max.y <= margin && b.min.y - a.max.y <= margin;
		}

		// Out along the shallower axis; pushed up onto a floor, the body comes to rest.
		static void PushOut(Rigidbody2D rb, Bounds a, Bounds s)
		{
			float dx = Math.Min(a.max.x, s.max.x) - Math.Max(a.min.x, s.min.x);
			float dy = Math.Min(a.max.y, s.max.y) - Math.Max(a.min.y, s.min.y);
			if (dx <= 0 || dy <= 0)
				return;
			if (dy <= dx)
			{
				bool up = a.center.y >= s.center.y;
				rb.transform.position += new Vector3(0, up ? dy : -dy, 0);
				if (up)
					rb.velocity = Vector2.zero;
				else if (rb.velocity.y > 0)
					rb.velocity.y = 0;
			}
			else
			{
				rb.transform.position += new Vector3(a.center.x >= s.center.x ? dx : -dx, 0, 0);
				rb.velocity.x = 0;
			}
		}

		static void Tell(Collider2D a, Collider2D b, string message)
		{
			Send(a, b, message);
			Send(b, a, message);
		}

		static void Send(Collider2D to, Collider2D other, string message)
		{
			object arg = message == "OnTriggerEnter2D" ? (object)other : new Collision2D(other.gameObject);
			foreach (var c in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (Engine.Live(c))
					c.Send(message, arg);
		}
	}
}
