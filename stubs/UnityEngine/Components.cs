// Stand-in for UnityEngine's built-in components: Camera, Animation (named clips with a length),
// AudioSource, ParticleSystem, renderers, colliders, and the asset types.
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
		public float orthographicSize = 1;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main
		{
			get
			{
				// Unlike Unity, which gives the first enabled Camera tagged MainCamera, this stub
				// only checks that the object is active in the hierarchy, so a disabled Camera
				// component can still be returned.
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
	public class Animation : Behaviour, ITicking
	{
		public AnimationClip clip;
		public List<AnimationClip> clips = new List<AnimationClip>();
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
				// Only Loop wraps here; every other wrap mode stops and disables the state at its
				// end. Unity instead plays PingPong back and forth, and keeps a ClampForever state
				// playing on its last frame.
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

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider
	{
	}
}
