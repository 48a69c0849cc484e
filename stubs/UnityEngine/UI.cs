// Stand-in for the Unity engine's UI, events and event system: data only, and buttons whose
// onClick calls what the scene wired to it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public enum UnityEventCallState { Off, EditorAndRuntime, RuntimeOnly }

	/// <summary>A listener the editor wires: a method of a component, with an argument.</summary>
	public class PersistentCall
	{
		public Object target;
		public string method;
		public object argument;
		public UnityEventCallState state = UnityEventCallState.RuntimeOnly;
	}

	public class UnityEvent
	{
		public List<PersistentCall> persistent = new List<PersistentCall>();
		[NonSerialized] List<UnityAction> listeners = new List<UnityAction>();

		/// <summary>host: wire a listener as the editor does.</summary>
		public void AddPersistentListener(Object target, string method, object argument = null)
		{
			persistent.Add(new PersistentCall { target = target, method = method, argument = argument });
		}
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void SetPersistentListenerState(int index, UnityEventCallState state) { persistent[index].state = state; }
		public void Invoke()
		{
			foreach (PersistentCall p in persistent.ToArray())
			{
				if (p.state == UnityEventCallState.Off || p.target == null) continue;
				foreach (MethodInfo m in p.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
					if (m.Name == p.method && m.GetParameters().Length == (p.argument == null ? 0 : 1)
						&& (p.argument == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(p.argument)))
					{
						try { m.Invoke(p.target, p.argument == null ? null : new[] { p.argument }); }
						catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
						break;
					}
			}
			foreach (UnityAction a in listeners.ToArray()) a();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize = 14, resizeTextMaxSize = 40;
		public FontStyle fontStyle;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public Material material;
	}

	public class Slider : Behaviour
	{
		public float value, maxValue = 1;
	}

	public class Button : Behaviour
	{
		public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
	}

	public class GridLayoutGroup : Behaviour
	{
		public Vector2 cellSize = new Vector2(100, 100);
	}

	public class LayoutElement : Behaviour
	{
		public float preferredWidth, preferredHeight;
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>Presses reach 3D objects only while one is enabled on the camera.</summary>
	public class PhysicsRaycaster : Behaviour { }
}
