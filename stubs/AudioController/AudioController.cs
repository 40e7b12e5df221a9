// Stand-in for ClockStone Audio Toolkit's AudioController and AudioObject: plays audio items by id.
// Nothing is heard; each request is logged, and lives as an AudioObject for its length.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The scene's audio manager (one component in the scene). Play(id, ...) logs the request
/// and returns the AudioObject playing it: a child object of parentObj (or a root object) that
/// removes itself once its delay and clip length have run. The clip is the one named in clips with
/// that id, if the prefab lists any ("clips": ["res:AudioClips/28", ...]); without one the object
/// lasts only its delay. With no AudioController in the scene an error is logged and the result is
/// null.</summary>
public class AudioController : MonoBehaviour
{
	/// <summary>One Play request.</summary>
	public sealed class Request
	{
		public string audioID;
		public string parent;
		public float volume, delay, startTime;
		public bool played;
		public override string ToString() { return "AudioController.Play " + audioID + " volume " + volume + " delay " + delay + " startTime " + startTime + (parent != null ? " on " + parent : "") + (played ? "" : " (no AudioController)"); }
	}

	/// <summary>Optional clips, found by name = audio id.</summary>
	public List<AudioClip> clips = new List<AudioClip>();

	public static AudioController Instance
	{
		get
		{
			AudioController c = UnityEngine.Object.FindObjectOfType<AudioController>();
			return c != null && StandInScene.Alive(c) ? c : null;
		}
	}

	public static AudioObject Play(string audioID, Transform parentObj, float volume, float delay, float startTime)
	{
		AudioController ac = Instance;
		Request r = new Request { audioID = audioID, parent = parentObj == null ? null : parentObj.name, volume = volume, delay = delay, startTime = startTime, played = ac != null };
		if (ac == null)
		{
			Debug.LogError("No AudioController in the scene: " + r);
			return null;
		}
		Debug.Log(r.ToString());
		return ac.PlayItem(r, parentObj);
	}

	AudioObject PlayItem(Request r, Transform parentObj)
	{
		AudioClip clip = clips == null ? null : clips.Find(c => c != null && c.name == r.audioID);
		GameObject go = new GameObject("AudioObject " + r.audioID);
		if (parentObj != null)
		{
			go.transform.parent = parentObj;
			go.transform.localPosition = Vector3.zero;
		}
		AudioObject ao = go.AddComponent<AudioObject>();
		ao.clip = clip;
		ao.delay = r.delay;
		ao.startTime = r.startTime;
		ao.Begin();
		return ao;
	}
}

/// <summary>One playing audio item: it plays for its clip's length (from startTime, after delay) and
/// then destroys its object.</summary>
public class AudioObject : MonoBehaviour
{
	public float delay;
	public float startTime;
	public AudioClip clip;
	float remaining;

	internal void Begin()
	{
		float length = clip == null ? 0f : Mathf.Max(0f, clip.length - startTime);
		remaining = delay + length;
	}

	public void Stop() { Destroy(gameObject); }

	void Update()
	{
		remaining -= Time.deltaTime;
		if (remaining <= 0f) Stop();
	}
}
