// Stand-in for 2D Toolkit sprite animation: tk2dSpriteAnimator plays clips of an animation library
// (tk2dSpriteAnimation, tk2dSpriteAnimationClip, tk2dSpriteAnimationFrame) for their length.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationFrame
{
	/// <summary>The sprite the frame shows (optional: without a collection the sprite is left alone).</summary>
	public tk2dSpriteCollectionData spriteCollection;
	public int spriteId;
}

/// <summary>A clip: frames shown once at fps, for frames.Length / fps seconds.</summary>
[Serializable]
public class tk2dSpriteAnimationClip
{
	public string name = "Default";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;

	public bool Empty { get { return string.IsNullOrEmpty(name) || frames == null || frames.Length == 0; } }
}

/// <summary>A library of clips. Prefab: "library": {"clips": [{"name": "dahuohua", "fps": 20,
/// "frames": [{}, {}, {}, {}]}]} inline, or "@path" to one in the prefab.</summary>
public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		if (clips != null)
			foreach (tk2dSpriteAnimationClip c in clips) if (c != null && c.name == name) return c;
		return null;
	}
}

/// <summary>Plays clips of its library, advancing by Time.deltaTime in Update. Play(name) (re)starts
/// the clip from its first frame; an unknown name logs an error and plays nothing. IsPlaying(name) is
/// true while that clip runs. A clip stops after its last frame.
/// Prefab field: library.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	[SerializeField] tk2dSpriteAnimation library;

	tk2dSpriteAnimationClip currentClip;
	float clipTime;
	float clipFps = 30f;
	int previousFrame = -1;
	bool playing;

	public bool Playing { get { return playing; } }
	public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }

	public tk2dSpriteAnimationClip GetClipByName(string name) { return library == null ? null : library.GetClipByName(name); }

	public void Play(string name)
	{
		tk2dSpriteAnimationClip clip = GetClipByName(name);
		if (clip == null) { Debug.LogError("tk2dSpriteAnimator " + this.name + ": unable to find clip named '" + name + "' in library"); return; }
		Play(clip);
	}
	public void Play(tk2dSpriteAnimationClip clip)
	{
		if (clip == null) return;
		currentClip = clip;
		clipFps = clip.fps;
		clipTime = 0f;
		previousFrame = -1;
		if (clip.Empty) { playing = false; return; }
		SetFrame(0);
		// A clip that cannot advance shows its first frame and is done.
		playing = clip.fps > 0;
	}

	public bool IsPlaying(string name) { return Playing && currentClip != null && currentClip.name == name; }

	void SetFrame(int frame)
	{
		if (frame == previousFrame) return;
		previousFrame = frame;
		tk2dSpriteAnimationFrame f = currentClip.frames[frame];
		tk2dBaseSprite sprite = Sprite;
		if (f != null && f.spriteCollection != null && sprite != null) sprite.SetSprite(f.spriteCollection, f.spriteId);
	}

	void Update()
	{
		if (!Playing || currentClip == null) return;
		clipTime += Time.deltaTime * clipFps;
		int n = currentClip.frames.Length;
		int frame = (int)clipTime;
		if (frame >= n)
		{
			SetFrame(n - 1);
			playing = false;
		}
		else SetFrame(frame);
	}
}
