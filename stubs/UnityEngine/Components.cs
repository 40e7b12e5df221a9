// Stand-in for UnityEngine's built-in components: Camera, Animation (named clips with a length),
// AudioSource, ParticleSystem, renderers, colliders and trigger messages, and the asset types.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Components the frame loop advances by the frame time.</summary>
	internal interface ITicking { void Tick(float dt); }

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public override string ToString() { return text; }
	}
	/// <summary>A sound; the stand-in plays nothing, but a clip has a length.</summary>
	public class AudioClip : Object { public float length; }
	public class AnimationClip : Object { public float length; public WrapMode wrapMode; }

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 1;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main
		{
			get
			{
				foreach (GameObject go in PlayerLoop.AllObjects())
					if (go.activeInHierarchy && go.tag == "MainCamera") { Camera c = go.GetComponent<Camera>(); if (c != null) return c; }
				return null;
			}
		}
		/// <summary>Screen pixels to the world, for an orthographic camera looking along +z.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * w, c.y + (p.y / Screen.height * 2 - 1) * h, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3(((p.x - c.x) / w + 1) / 2 * Screen.width, ((p.y - c.y) / h + 1) / 2 * Screen.height, p.z - c.z);
		}
	}

	public sealed class AnimationState
	{
		public string name;
		public float time;
		public float length;
		public float speed = 1;
		public bool enabled;
		public WrapMode wrapMode;
	}
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	/// <summary>Legacy animation: named clips that play for their length (at their speed, also backwards).</summary>
	public class Animation : Behaviour, ITicking, IEnumerable
	{
		public AnimationClip clip;
		public List<AnimationClip> clips = new List<AnimationClip>();
		public bool playAutomatically;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (states.TryGetValue(name, out s)) return s;
				AnimationClip c = clips.Find(x => x != null && x.name == name);
				if (c == null && clip != null && clip.name == name) c = clip;
				if (c == null) return null;
				return states[name] = new AnimationState { name = name, length = c.length, wrapMode = c.wrapMode };
			}
		}
		public IEnumerator GetEnumerator()
		{
			List<AnimationState> l = new List<AnimationState>();
			foreach (AnimationClip c in clips) if (c != null && this[c.name] != null) l.Add(this[c.name]);
			return l.GetEnumerator();
		}
		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.enabled; }
		public bool Play() { return clip != null ? Play(clip.name) : clips.Count > 0 && Play(clips[0].name); }
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) { Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in states.Values) o.enabled = false;
			s.enabled = true;
			if (s.speed >= 0 && s.time >= s.length) s.time = 0;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; } }
		void ITicking.Tick(float dt)
		{
			foreach (AnimationState s in states.Values)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (s.wrapMode == WrapMode.Loop) { if (s.length > 0) s.time = Mathf.Repeat(s.time, s.length); continue; }
				if (s.time >= s.length && s.speed >= 0) { s.time = s.length; s.enabled = false; }
				else if (s.time <= 0 && s.speed < 0) { s.time = 0; s.enabled = false; }
			}
		}
	}

	/// <summary>Plays nothing; keeps what is playing, at what volume, until the clip's length has run.</summary>
	public class AudioSource : Behaviour, ITicking
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool playOnAwake = true;
		float playedFor;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; playedFor = 0; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		void ITicking.Tick(float dt)
		{
			if (!isPlaying || loop || clip == null) return;
			playedFor += dt;
			if (playedFor >= clip.length) isPlaying = false;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class ParticleSystem : Component, ITicking
	{
		public float startLifetime = 1;
		public float startSize = 1;
		public float startSpeed = 1;
		public float duration = 1;
		public bool loop;
		public bool playOnAwake = true;
		public Color startColor = Color.white;
		float playedFor;
		bool awoken;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; playedFor = 0; }
		void ITicking.Tick(float dt)
		{
			// playOnAwake: the first frame the system is in the scene starts it
			if (!awoken) { awoken = true; if (playOnAwake && !isPlaying) Play(); }
			if (!isPlaying || loop) return;
			playedFor += dt;
			if (playedFor >= duration + startLifetime) isPlaying = false;
		}
	}

	public class Rigidbody : Component { }

	/// <summary>A trigger volume. Overlaps are tested on the x-y plane in world space (bounds of the
	/// scaled box or sphere), each frame, as Unity's physics step would.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal virtual Vector3 Extents { get { return Vector3.zero; } }
		internal virtual bool Round { get { return false; } }
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Extents { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2, Math.Abs(size.z * s.z) / 2); } }
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 Extents { get { Vector3 s = transform.lossyScale; float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); return new Vector3(r, r, r); } }
		internal override bool Round { get { return true; } }
	}

	internal static class Triggers
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static void Clear() { touching.Clear(); }
		internal static void Forget(GameObject go) { touching.RemoveWhere(p => p.Item1.gameObject == go || p.Item2.gameObject == go || p.Item1.destroyed || p.Item2.destroyed); }

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 ca = a.WorldCenter, cb = b.WorldCenter, ea = a.Extents, eb = b.Extents;
			if (a.Round && b.Round) { float dx = ca.x - cb.x, dy = ca.y - cb.y, r = ea.x + eb.x; return dx * dx + dy * dy <= r * r; }
			return Math.Abs(ca.x - cb.x) <= ea.x + eb.x && Math.Abs(ca.y - cb.y) <= ea.y + eb.y;
		}
		static bool HasBody(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() != null) return true;
			return false;
		}
		static void Tell(Collider self, Collider other, string message)
		{
			foreach (Component c in self.gameObject.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && mb.enabled) Messages.Engine(mb, message, other);
			}
		}

		internal static void Step(List<GameObject> objects)
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components) { Collider col = c as Collider; if (col != null && col.enabled) all.Add(col); }
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !(HasBody(a) || HasBody(b))) continue;
					if (Overlap(a, b)) now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now)
			{
				if (a.destroyed || b.destroyed || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
				string msg = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				Tell(a, b, msg); Tell(b, a, msg);
			}
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b)) && !a.destroyed && !b.destroyed && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
				{ Tell(a, b, "OnTriggerExit"); Tell(b, a, "OnTriggerExit"); }
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
