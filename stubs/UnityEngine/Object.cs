// Stand-in for the Unity engine: objects, components and the messages Unity sends them.
// Not Unity itself; only what the game's scripts and the example's host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		/// <summary>
		/// Equals compares references only, so a destroyed object does not equal null here, unlike
		/// Unity, whose Equals treats a destroyed object as null just as == does.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static void Destroy(Object o) { if (o != null) Engine.toDestroy.Add(o); }
		/// <summary>
		/// A child object marks its root as kept here, unlike Unity, which works only on root
		/// objects and warns for any other.
		/// </summary>
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o as Component).gameObject;
			g.transform.root.gameObject.keep = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool activeSelfField = true, awoken, prefab, keep;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			awoken = !Engine.building;
			Engine.Register(this);
		}
		internal GameObject(string name, bool noRegister) { this.name = name; }

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy
		{
			get { return activeSelfField && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		internal bool inScene { get { return !prefab && !destroyed; } }

		public void SetActive(bool b)
		{
			if (activeSelfField == b) return;
			bool was = activeInHierarchy;
			activeSelfField = b;
			if (!inScene || was == activeInHierarchy) return;
			if (b) Engine.Wake(this); else Engine.Sleep(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> list = new List<T>();
			foreach (GameObject g in Engine.Hierarchy(this)) foreach (Component c in g.components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			if (c is Transform t)
			{
				// A RectTransform takes the place of the plain Transform, as on a UI object.
				t.CopyFrom(transform);
				components[components.IndexOf(transform)] = t;
				transform = t;
			}
			else components.Add(c);
			Engine.FillSerialized(c);
			c.gameObject = this;
			c.name = name;
			if (awoken && activeInHierarchy && inScene) Engine.WakeComponent(c);
			return c;
		}

		/// <summary>
		/// The name is compared whole, so a name containing '/' is not read as a path, unlike
		/// Unity's GameObject.Find.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		public void SendMessage(string method) { SendMessage(method, null); }
		public void SendMessage(string method, object value)
		{
			if (!Engine.Send(this, method, value, false)) Debug.LogError("SendMessage " + method + " has no receiver on " + name);
		}
		public void BroadcastMessage(string method)
		{
			bool any = false;
			foreach (GameObject g in Engine.Hierarchy(this)) if (g.activeInHierarchy) any |= Engine.Send(g, method, null, false);
			if (!any) Debug.LogError("BroadcastMessage " + method + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public void SendMessage(string method) { gameObject.SendMessage(method); }
		public void BroadcastMessage(string method) { gameObject.BroadcastMessage(method); }
		internal virtual void Tick() { }
	}

	public class Behaviour : Component
	{
		bool enabledField = true;
		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (gameObject != null && gameObject.awoken && gameObject.activeInHierarchy && gameObject.inScene)
					Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		[NonSerialized] internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string method, float delay) { Engine.invokes.Add(new Engine.Pending { target = this, method = method, time = Time.time + delay }); }
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			Engine.Step(c);
			return c;
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waiting;
		internal float until;
		internal bool done;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone;
		public float progress;
		internal int frames;
		internal int index;
	}
}
