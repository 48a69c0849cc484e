// Stand-in for the Unity engine: a plain physics. Bodies fall under gravity until they rest on a
// collider below them; triggers report the colliders they overlap. Nothing more is simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezePosition = 14, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
	}

	public class PhysicMaterial : Object { }

	public class Collider : Component
	{
		bool enabledField = true;
		/// <summary>Switching it off drops its contacts, without OnTriggerExit.</summary>
		public bool enabled
		{
			get { return enabledField; }
			set { enabledField = value; if (!value) Physics.Drop(this); }
		}
		public bool isTrigger;
		public PhysicMaterial material;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>(); return null; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal Vector3 min { get { return transform.position - half; } }
		internal Vector3 max { get { return transform.position + half; } }
		Vector3 half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale); return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; } }
	}

	public class Collision
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>
		/// Gravity here is one float that acts on y only, whereas Unity's Physics.gravity is a
		/// Vector3.
		/// </summary>
		public static float gravity = -9.81f;
		internal static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();
		const float eps = 1e-4f;

		internal static void Drop(Collider c)
		{
			contacts.RemoveWhere(p => p.Item1 == c || p.Item2 == c);
		}

		static bool Live(BoxCollider c) { return c.enabled && !c.destroyed && c.gameObject.activeInHierarchy; }
		static bool Overlap(float a0, float a1, float b0, float b1) { return a0 < b1 - eps && b0 < a1 - eps; }

		class Box { public BoxCollider c; public Vector3 min, max; public Rigidbody body; }

		internal static void Step(float dt)
		{
			Dictionary<BoxCollider, Box> boxes = new Dictionary<BoxCollider, Box>();
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is BoxCollider b && Live(b)) boxes[b] = new Box { c = b, min = b.min, max = b.max, body = b.attachedRigidbody };
			List<Box> solid = boxes.Values.Where(x => !x.c.isTrigger).ToList();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();

			// Falling bodies, lowest first, so that a column settles in one step.
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy && g.GetComponent<Rigidbody>() is Rigidbody r && !r.destroyed) bodies.Add(r);
			foreach (Rigidbody r in bodies.OrderBy(b => b.transform.position.y))
			{
				BoxCollider own = r.GetComponent<BoxCollider>();
				if (r.isKinematic || (r.constraints & RigidbodyConstraints.FreezePositionY) != 0) { r.velocity = Vector3.zero; continue; }
				r.velocity.y += gravity * dt;
				// Only the y velocity moves a body here; x and z velocity are kept but never
				// applied, unlike Unity.
				float fall = r.velocity.y * dt;
				if (own == null || !boxes.TryGetValue(own, out Box me))
				{
					r.transform.position += new Vector3(0, fall, 0);
					continue;
				}
				Box support = null;
				float top = float.NegativeInfinity;
				foreach (Box c in solid)
				{
					if (c.body == r || !Overlap(me.min.x, me.max.x, c.min.x, c.max.x) || !Overlap(me.min.z, me.max.z, c.min.z, c.max.z)) continue;
					if (c.max.y <= me.min.y + 0.01f && c.max.y > top) { top = c.max.y; support = c; }
				}
				float move = fall;
				if (support != null && me.min.y + fall <= top + eps)
				{
					move = top - me.min.y;
					r.velocity = Vector3.zero;
					now.Add((own, support.c));
				}
				if (move == 0) continue;
				r.transform.position += new Vector3(0, move, 0);
				foreach (Box x in boxes.Values)
					if (x.body == r) { x.min.y += move; x.max.y += move; }
			}
			// Only OnCollisionEnter is sent here; Unity also sends OnCollisionStay and
			// OnCollisionExit.
			foreach ((BoxCollider a, BoxCollider b) in now)
				if (!contacts.Contains((a, b)))
				{
					Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b }, false);
					Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a }, false);
				}

			// Triggers: enter on a new overlap, exit on an overlap that ended; a trigger or collider
			// switched off loses its overlaps silently.
			List<(BoxCollider, BoxCollider)> ended = new List<(BoxCollider, BoxCollider)>();
			foreach ((BoxCollider t, BoxCollider o) in contacts)
				if (t.isTrigger && boxes.TryGetValue(t, out Box bt) && boxes.TryGetValue(o, out Box bo) && !Touch(bt, bo)) ended.Add((t, o));
			foreach (Box t in boxes.Values.Where(x => x.c.isTrigger))
				foreach (Box o in boxes.Values)
					if (o != t && (o.body == null || o.body != t.body) && Touch(t, o))
					{
						now.Add((t.c, o.c));
						// OnTriggerEnter reaches only the trigger's object here, and no
						// OnTriggerStay is sent. Unity sends the message to both objects and needs
						// a Rigidbody on one of them.
						if (!contacts.Contains((t.c, o.c))) Engine.Send(t.c.gameObject, "OnTriggerEnter", o.c, false);
					}
			foreach ((BoxCollider t, BoxCollider o) in ended) Engine.Send(t.gameObject, "OnTriggerExit", o, false);
			contacts = now;
		}

		static bool Touch(Box a, Box b)
		{
			return Overlap(a.min.x, a.max.x, b.min.x, b.max.x) && Overlap(a.min.y, a.max.y, b.min.y, b.max.y) && Overlap(a.min.z, a.max.z, b.min.z, b.max.z);
		}
	}
}
