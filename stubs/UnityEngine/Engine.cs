// Stand-in for the Unity engine: the host's side of it. The frame loop, Unity's message order,
// Instantiate, scene loads and a plain physics of falling boxes. The host calls are the few
// public static members marked "host".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending { public MonoBehaviour target; public string method; public float time; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		/// <summary>The SDK stand-ins' answers that a device gives on a later frame.</summary>
		internal static List<Action> answers = new List<Action>();
		static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static Dictionary<string, int> sceneIndexes = new Dictionary<string, int>();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static AsyncOperation loading;
		internal static bool building;
		/// <summary>host: exceptions thrown by the scripts' messages, which Unity would log and go on.</summary>
		public static List<Exception> exceptions = new List<Exception>();
		const float frameTime = 0.02f;

		/// <summary>host: register the builder of a scene, by build index and name.</summary>
		public static void AddScene(int index, string name, Action build) { scenes[index] = build; sceneIndexes[name] = index; }
		/// <summary>host: register an asset that Resources.Load gives under path.</summary>
		public static void AddAsset(string path, Object asset) { assets[path] = asset; }
		/// <summary>host: keep a host-built object out of the scene as a prefab.</summary>
		public static GameObject Prefab(GameObject g)
		{
			foreach (GameObject o in Hierarchy(g)) { o.prefab = true; objects.Remove(o); }
			return g;
		}
		/// <summary>host: forget everything, as a new start of the program.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) DestroyObject(g);
			objects.Clear(); toDestroy.Clear(); invokes.Clear(); coroutines.Clear(); answers.Clear(); scenes.Clear();
			sceneIndexes.Clear(); assets.Clear(); exceptions.Clear(); loading = null;
			Time.time = 0; Application.loadedLevel = 0; Screen.width = 1280; Screen.height = 720; Physics.contacts.Clear(); Resources.loaded.Clear();
			PlayerPrefs.Reset();
		}
		/// <summary>host: build objects as the editor holds them, awake only once their scene loads.</summary>
		public static void Building(Action build)
		{
			building = true;
			try { build(); }
			finally { building = false; }
		}
		/// <summary>host: load a scene now, as the start of the program does.</summary>
		public static void Load(int index) { DoLoad(index); }

		/// <summary>host: the active objects of the scene, in the order they were made.</summary>
		public static List<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		/// <summary>host: run seconds of frames.</summary>
		public static void Run(float seconds)
		{
			int n = Mathf.Max(1, Mathf.RoundToInt(seconds / frameTime));
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>host: run one frame.</summary>
		public static void Frame()
		{
			// Every frame lasts exactly 0.02 seconds here, unlike Unity, where deltaTime follows
			// the real frame rate.
			Time.deltaTime = frameTime;
			Time.time += frameTime;
			Physics.Step(frameTime);
			StartAll();
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (c.destroyed) continue;
					// Only Update is sent to scripts in this loop, unlike Unity, which also sends
					// FixedUpdate and LateUpdate on each frame.
					if (c is MonoBehaviour m) { if (m.enabled && m.started) Call(m, "Update"); }
					else if (!(c is Behaviour b) || b.enabled) c.Tick();
				}
			}
			foreach (Pending p in invokes.ToArray())
			{
				if (p.time > Time.time + 1e-4f) continue;
				invokes.Remove(p);
				if (p.target != null) Call(p.target, p.method, null, true);
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.waiting is WaitForSeconds && Time.time + 1e-4f < c.until) continue;
				if (c.waiting is AsyncOperation op && !op.isDone) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Action a in answers.ToArray())
			{
				answers.Remove(a);
				try { a(); }
				catch (Exception e) { Report(e); }
			}
			DestroyPending();
			if (loading != null)
			{
				loading.frames++;
				loading.progress = Mathf.Min(0.9f, loading.frames * 0.04f);
				// A scene load always completes on its 25th frame, half a second of game time,
				// unlike Unity, where the time depends on the scene being loaded.
				if (loading.frames >= 25)
				{
					AsyncOperation op = loading;
					loading = null;
					DoLoad(op.index);
					op.progress = 1; op.isDone = true;
				}
			}
		}

		internal static void Step(Coroutine c)
		{
			if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { c.done = true; return; }
			c.waiting = c.routine.Current;
			if (c.waiting is WaitForSeconds w) c.until = Time.time + w.seconds;
		}

		internal static AsyncOperation LoadAsync(int index)
		{
			loading = new AsyncOperation { index = index };
			return loading;
		}
		internal static int IndexOf(string name) { return sceneIndexes[name]; }

		static void DoLoad(int index)
		{
			foreach (GameObject g in objects.ToArray()) if (!g.awoken && g.activeInHierarchy) Wake(g);
			foreach (GameObject g in objects.ToArray()) if (!g.transform.root.gameObject.keep) DestroyObject(g);
			invokes.RemoveAll(p => p.target == null);
			Application.loadedLevel = index;
			Building(scenes[index]);
			foreach (GameObject g in objects.ToArray()) if (!g.awoken && g.activeInHierarchy) Wake(g);
			foreach (GameObject g in objects.ToArray()) Send(g, "OnLevelWasLoaded", index, false);
		}

		internal static void Register(GameObject g)
		{
			objects.Add(g);
		}

		internal static IEnumerable<GameObject> Hierarchy(GameObject g)
		{
			yield return g;
			foreach (Transform t in g.transform.children.ToArray())
				foreach (GameObject c in Hierarchy(t.gameObject)) yield return c;
		}

		/// <summary>Awake (the first time) and OnEnable, down the hierarchy of an object that became active.</summary>
		internal static void Wake(GameObject g)
		{
			if (building || g.prefab) return;
			foreach (GameObject o in Hierarchy(g).ToArray())
			{
				if (!o.activeInHierarchy || o.destroyed) continue;
				bool first = !o.awoken;
				o.awoken = true;
				foreach (Component c in o.components.ToArray())
				{
					if (first) Call(c, "Awake");
					if (c is Behaviour b && b.enabled && o.activeInHierarchy) Call(c, "OnEnable");
				}
			}
		}

		internal static void WakeComponent(Component c)
		{
			if (building) return;
			Call(c, "Awake");
			if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
		}

		/// <summary>OnDisable down the hierarchy of an object that became inactive, but for parts that already were.</summary>
		internal static void Sleep(GameObject g)
		{
			if (!g.awoken) return;
			foreach (Component c in g.components.ToArray())
			{
				if (c is Behaviour b && b.enabled) Call(c, "OnDisable");
				if (c is Collider col) Physics.Drop(col);
			}
			foreach (Coroutine co in coroutines) if (co.owner.gameObject == g) co.done = true;
			foreach (Transform t in g.transform.children.ToArray()) if (t.gameObject.activeSelf) Sleep(t.gameObject);
		}

		static void StartAll()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (GameObject g in objects.ToArray())
				{
					if (!g.activeInHierarchy || !g.awoken) continue;
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour m && !m.started && m.enabled && !m.destroyed && g.activeInHierarchy)
						{
							m.started = true; any = true;
							Call(m, "Start");
						}
				}
			}
		}

		static void DestroyPending()
		{
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				if (o.destroyed) continue;
				if (o is GameObject g) DestroyObject(g);
				else if (o is Component c)
				{
					if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy && c.gameObject.awoken) Call(c, "OnDisable");
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
				else o.destroyed = true;
			}
		}

		static void DestroyObject(GameObject g)
		{
			if (g.destroyed) return;
			if (g.activeInHierarchy) Sleep(g);
			foreach (GameObject o in Hierarchy(g).ToArray())
			{
				o.destroyed = true;
				objects.Remove(o);
				// Components are only marked destroyed, and no OnDestroy message is sent, unlike
				// Unity, which calls OnDestroy on the scripts of a destroyed object that was
				// active.
				foreach (Component c in o.components) c.destroyed = true;
			}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
		}

		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo Method(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
			for (Type s = t; s != null && m == null; s = s.BaseType)
				m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			methods[(t, name)] = m;
			return m;
		}

		/// <summary>Calls a message on one component; false when it has no such method.</summary>
		internal static bool Call(Component c, string method, object arg = null, bool log = false)
		{
			if (c is Transform || c.destroyed) return false;
			MethodInfo m = Method(c.GetType(), method);
			if (m == null)
			{
				if (log) Debug.LogError("Trying to Invoke method: " + c.GetType().Name + "." + method + " couldn't be called.");
				return false;
			}
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		internal static bool Send(GameObject g, string method, object arg, bool log)
		{
			bool any = false;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour) any |= Call(c, method, arg);
			return any;
		}

		internal static void Report(Exception e)
		{
			exceptions.Add(e);
			Debug.LogError(e.ToString());
		}

		/// <summary>Instantiate: a copy of the original's hierarchy whose references inside it point into the copy.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject copy = CloneObject(source, null, map, made);
			foreach (Component c in made) CopyFields(c, (Component)map[c], map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (copy.activeInHierarchy) Wake(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneObject(GameObject s, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject g = new GameObject(s.name, true) { tag = s.tag, activeSelfField = s.activeSelfField };
			Register(g);
			map[s] = g;
			foreach (Component c in s.components)
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = g;
				n.name = g.name;
				g.components.Add(n);
				map[c] = n;
				made.Add(c);
				if (c == s.transform) g.transform = (Transform)n;
			}
			g.transform.SetParentRaw(parent);
			foreach (Transform t in s.transform.children) CloneObject(t.gameObject, g.transform, map, made);
			return g;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			bool engine = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "children" || f.Name == "parentField" || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					bool serialized = f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
					if (!engine && !serialized) continue;
					if (f.IsNotSerialized) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		/// <summary>As Unity's serializer does, empty lists, arrays and strings where a serialized field holds none.</summary>
		internal static void FillSerialized(Component c)
		{
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only strings, one-dimensional arrays and lists are filled here, unlike
					// Unity's serializer, which also constructs a null field of a [Serializable]
					// class.
					if (f.GetValue(c) != null || !(f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)) continue;
					if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string || v is Delegate) return v;
			if (v is Array a)
			{
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) r.Add(CopyValue(e, map));
				return r;
			}
			if (t.Assembly == typeof(Engine).Assembly && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object r = Activator.CreateInstance(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsNotSerialized) f.SetValue(r, CopyValue(f.GetValue(v), map));
				return r;
			}
			// Any other reference, such as a Dictionary or an instance of a script's own class, is
			// shared with the original. In Unity, a [Serializable] class is copied by value, and a
			// type Unity does not serialize is left to the copy's own field initializer.
			return v;
		}
	}
}
