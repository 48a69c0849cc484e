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
		public Vector3 center;
		internal Vector3 min { get { return transform.position + Vector3.Scale(center, transform.lossyScale) - half; } }
		internal Vector3 max { get { return transform.position + Vector3.Scale(center, transform.lossyScale) + half; } }
		Vector3 half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale); return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		public static float gravity = -9.81f;
		internal static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();
		const float eps = 1e-4f;

		internal static void Drop(Collider c)
		{
			contacts.RemoveWhere(p => p.Item1 == c || p.Item2 == c);
		}

		static bool Live(BoxCollider c) { return c.enabled && !c.destroyed && c.gameObject.activeInHierarchy; }
		static bool Overlap(float a0, float a1, float b0, float b1) { return a0 < b1 - eps && b0 < a1 - eps; }

		internal static void Step(float dt)
		{
			List<BoxCollider> all = new List<BoxCollider>();
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy) foreach (Component c in g.components) if (c is BoxCollider b && Live(b)) all.Add(b);
			List<BoxCollider> solid = all.Where(c => !c.isTrigger).ToList();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();

			// Falling bodies, lowest first, so that a column settles in one step.
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy && g.GetComponent<Rigidbody>() is Rigidbody r && !r.destroyed) bodies.Add(r);
			foreach (Rigidbody r in bodies.OrderBy(b => b.transform.position.y))
			{
				BoxCollider own = r.GetComponent<BoxCollider>();
				if (r.isKinematic || (r.constraints & RigidbodyConstraints.FreezePositionY) != 0) { r.velocity = Vector3.zero; continue; }
				if (own == null || !Live(own))
				{
					r.velocity.y += gravity * dt;
					r.transform.position += new Vector3(0, r.velocity.y * dt, 0);
					continue;
				}
				Vector3 min = own.min, max = own.max;
				BoxCollider support = null;
				float top = float.NegativeInfinity;
				foreach (BoxCollider c in solid)
				{
					if (c.attachedRigidbody == r) continue;
					Vector3 cmin = c.min, cmax = c.max;
					if (!Overlap(min.x, max.x, cmin.x, cmax.x) || !Overlap(min.z, max.z, cmin.z, cmax.z)) continue;
					if (cmax.y <= min.y + 0.01f && cmax.y > top) { top = cmax.y; support = c; }
				}
				r.velocity.y += gravity * dt;
				float fall = r.velocity.y * dt;
				if (support != null && min.y + fall <= top + eps)
				{
					r.transform.position += new Vector3(0, top - min.y, 0);
					r.velocity = Vector3.zero;
					now.Add((own, support));
				}
				else r.transform.position += new Vector3(0, fall, 0);
			}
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
				if (t.isTrigger && Live(t) && Live(o) && !Touch(t, o)) ended.Add((t, o));
			foreach (BoxCollider t in all.Where(c => c.isTrigger))
				foreach (BoxCollider o in all)
					if (o != t && (o.attachedRigidbody == null || o.attachedRigidbody != t.attachedRigidbody) && Touch(t, o))
					{
						now.Add((t, o));
						if (!contacts.Contains((t, o))) Engine.Send(t.gameObject, "OnTriggerEnter", o, false);
					}
			foreach ((BoxCollider t, BoxCollider o) in ended) Engine.Send(t.gameObject, "OnTriggerExit", o, false);
			contacts = now;
		}

		static bool Touch(BoxCollider a, BoxCollider b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return Overlap(amin.x, amax.x, bmin.x, bmax.x) && Overlap(amin.y, amax.y, bmin.y, bmax.y) && Overlap(amin.z, amax.z, bmin.z, bmax.z);
		}
	}
}
