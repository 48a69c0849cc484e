// Stand-in for the Unity engine: transforms, the camera, and rendering and sound kept as data only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentField;
		internal List<Transform> children = new List<Transform>();

		internal void CopyFrom(Transform t)
		{
			localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
			parentField = t.parentField; children = t.children;
			if (parentField != null) parentField.children[parentField.children.IndexOf(t)] = this;
			foreach (Transform c in children) c.parentField = this;
		}

		internal void SetParentRaw(Transform p)
		{
			if (parentField != null) parentField.children.Remove(this);
			parentField = p;
			if (p != null) p.children.Add(this);
		}

		/// <summary>Setting it keeps the world position, as Unity does.</summary>
		public Transform parent
		{
			get { return parentField; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				// Only world position and rotation are restored after the reparenting, unlike
				// Unity, whose parent setter also adjusts localScale to keep the world scale.
				SetParentRaw(value);
				position = p;
				rotation = r;
			}
		}
		public Transform root { get { return parentField == null ? this : parentField.root; } }

		public Vector3 lossyScale { get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parentField == null ? localPosition : parentField.rotation * Vector3.Scale(parentField.lossyScale, localPosition) + parentField.position; }
			set
			{
				if (parentField == null) { localPosition = value; return; }
				Vector3 l = Quaternion.Inverse(parentField.rotation) * (value - parentField.position), s = parentField.lossyScale;
				localPosition = new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
			}
		}
		public Quaternion rotation
		{
			get { return parentField == null ? localRotation : parentField.rotation * localRotation; }
			set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 anchoredPosition;

		/// <summary>The centre in screen pixels: the parent's centre plus anchoredPosition, the screen's centre at the top.</summary>
		Vector2 center
		{
			get
			{
				RectTransform p = parentField as RectTransform;
				return (p == null ? new Vector2(Screen.width / 2f, Screen.height / 2f) : p.center) + anchoredPosition;
			}
		}
		public void GetLocalCorners(Vector3[] v)
		{
			float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
			v[0] = new Vector3(-w, -h, 0); v[1] = new Vector3(-w, h, 0); v[2] = new Vector3(w, h, 0); v[3] = new Vector3(w, -h, 0);
		}
		public void GetWorldCorners(Vector3[] v)
		{
			GetLocalCorners(v);
			for (int i = 0; i < 4; i++) v[i] = v[i] + (Vector3)center;
		}
	}

	/// <summary>A pinhole camera looking along +z, without rotation.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null) return g.GetComponent<Camera>();
				return null;
			}
		}
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		float focal { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360); } }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(Screen.width / 2f + focal * d.x / d.z, Screen.height / 2f + focal * d.y / d.z, d.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return transform.position + new Vector3((s.x - Screen.width / 2f) * s.z / focal, (s.y - Screen.height / 2f) * s.z / focal, s.z);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material;
		public string sortingLayerName = "Default";
		public bool enabled = true;
	}
	public class MeshRenderer : Renderer { }

	public class Sprite : Object
	{
		public Texture2D texture;
		/// <summary>
		/// The rect and pivot are ignored and only the texture and its name are kept, unlike Unity,
		/// where the sprite takes that part of the texture and that pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture.name }; }
	}
	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>host: told of every sound played, so the host can show it.</summary>
		public static Action<AudioSource> played;
		public AudioClip clip;
		public float volume = 1;
		[NonSerialized] float playedUntil = -1;
		public bool isPlaying { get { return Time.time < playedUntil; } }
		public void Play()
		{
			playedUntil = clip == null ? -1 : Time.time + clip.length;
			if (clip != null && played != null) played(this);
		}
	}

	/// <summary>Animator states are given by the host: each, when played, sends its clip's events after its length.</summary>
	public class Animator : Behaviour
	{
		public class State { public float length; public string[] events = new string[0]; }
		/// <summary>host: the states, by name, and the one played on enable.</summary>
		public Dictionary<string, State> states = new Dictionary<string, State>();
		public string defaultState;
		public string current;
		[NonSerialized] float elapsed;
		[NonSerialized] bool sent;
		[NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
		[NonSerialized] Dictionary<string, int> ints = new Dictionary<string, int>();

		public void Play(string state)
		{
			current = state;
			elapsed = 0;
			sent = false;
		}
		public void SetBool(string name, bool value)
		{
			bools[name] = value;
			// Setting a bool to true plays the state of the same name, if there is one, unlike
			// Unity, where parameters only drive the controller's transitions.
			if (value && states.ContainsKey(name)) Play(name);
		}
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool b) && b; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { return ints.TryGetValue(name, out int i) ? i : 0; }
		void OnEnable() { if (defaultState != null) Play(defaultState); }
		internal override void Tick()
		{
			if (current == null || sent || !states.TryGetValue(current, out State s)) return;
			elapsed += Time.deltaTime;
			if (elapsed + 1e-4f < s.length) return;
			sent = true;
			// Every event of the state is sent once, together, when the state's length is reached,
			// unlike Unity, which fires each animation event at its own time in the clip and can
			// repeat them on a looping clip.
			foreach (string e in s.events) gameObject.SendMessage(e);
		}
	}

	public class ParticleSystem : Behaviour
	{
		public Color startColor = Color.white;
		public float playbackSpeed = 1, startLifetime = 1, startSpeed = 1;
		[NonSerialized] float started = -1;
		public bool isPlaying;
		public float time { get { return started < 0 ? 0 : (Time.time - started) * playbackSpeed; } }
		public void Play() { started = Time.time; isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// The system always starts when enabled, unlike Unity, where that depends on the
		/// playOnAwake setting.
		/// </summary>
		void OnEnable() { Play(); }
	}

	public class RenderSettings
	{
		public static Material skybox;
		public static Color ambientSkyColor;
		public static float ambientIntensity;
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum SystemLanguage { English, Russian }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
