// Stand-in for NGUI 2.x NGUITools: the global sound volume (PlayerPrefs "Sound"), PlaySound, and the
// active-state helpers. Also holds StandInScene, the stand-ins' check that an object belongs to the
// running scene.
using System;
using UnityEngine;

public static class NGUITools
{
	/// <summary>The volume of NGUI's sounds, kept in PlayerPrefs "Sound" (default 1; read from the
	/// current save each time, written when it changes).</summary>
	public static float soundVolume
	{
		get { return PlayerPrefs.GetFloat("Sound", 1f); }
		set { if (!PlayerPrefs.HasKey("Sound") || soundVolume != value) PlayerPrefs.SetFloat("Sound", value); }
	}

	/// <summary>Plays the clip once at volume * soundVolume on the main camera's AudioSource (added if
	/// missing); nothing is played when the clip is null or the volume is 0.01 or less.</summary>
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		volume *= soundVolume;
		if (clip == null || volume <= 0.01f) return null;
		Camera cam = Camera.main;
		if (cam == null) cam = UnityEngine.Object.FindObjectOfType<Camera>();
		if (cam == null) return null;
		AudioSource source = cam.GetComponent<AudioSource>();
		if (source == null) source = cam.gameObject.AddComponent<AudioSource>();
		source.PlayOneShot(clip, volume);
		Debug.Log("NGUITools.PlaySound " + clip.name + " volume " + volume);
		return source;
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	/// <summary>NGUI 2.x activation: deactivating sets the object inactive; activating sets it active
	/// and, when none of its children is active, activates all of them (recursively, by the same rule).</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; i++) Activate(t.GetChild(i));
	}
}

/// <summary>Whether an object belongs to the running scene: not destroyed, and not left over from a
/// scene the player loop has since cleared (PlayerLoop.Reset). The stand-ins' statics use it so that
/// nothing from an earlier run leaks into the next.</summary>
internal static class StandInScene
{
	internal static bool Alive(GameObject go)
	{
		if (go == null) return false;
		if (go.isAsset) return false;
		return PlayerLoop.AllObjects().Contains(go);
	}
	internal static bool Alive(Component c) { return c != null && Alive(c.gameObject); }
}
