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

/// <summary>A clip: frames shown at fps. Once plays frames.Length / fps seconds; Loop, LoopSection
/// (loops from loopStart), PingPong, RandomLoop and RandomFrame play until stopped; Single shows
/// frame 0 and stops.</summary>
[Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }

	public string name = "Default";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public int loopStart = 0;
	public WrapMode wrapMode = WrapMode.Loop;

	public bool Empty { get { return string.IsNullOrEmpty(name) || frames == null || frames.Length == 0; } }
}

/// <summary>A library of clips. Prefab: "library": {"clips": [{"name": "dahuohua", "fps": 20,
/// "wrapMode": "Once", "frames": [{}, {}, {}, {}]}]} inline, or "@path" to one in the prefab.</summary>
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
/// true while that clip runs. A Once clip stops after its last frame.
/// Prefab fields: library, defaultClipId, playAutomatically.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	[SerializeField] tk2dSpriteAnimation library;
	[SerializeField] int defaultClipId = 0;
	public bool playAutomatically = false;

	tk2dSpriteAnimationClip currentClip;
	float clipTime;
	float clipFps = 30f;
	int previousFrame = -1;
	bool playing;

	public tk2dSpriteAnimationClip DefaultClip { get { return library != null && library.clips != null && defaultClipId >= 0 && defaultClipId < library.clips.Length ? library.clips[defaultClipId] : null; } }
	public bool Playing { get { return playing; } }
	public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }

	void Start()
	{
		if (playAutomatically && DefaultClip != null) Play(DefaultClip);
	}

	public tk2dSpriteAnimationClip GetClipByName(string name) { return library == null ? null : library.GetClipByName(name); }

	public void Play() { if (currentClip == null) currentClip = DefaultClip; Play(currentClip); }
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
		// A Single clip (or one that cannot advance) shows its first frame and is done.
		playing = clip.wrapMode != tk2dSpriteAnimationClip.WrapMode.Single && clip.fps > 0;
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
		switch (currentClip.wrapMode)
		{
			case tk2dSpriteAnimationClip.WrapMode.Loop:
			case tk2dSpriteAnimationClip.WrapMode.RandomLoop:
			case tk2dSpriteAnimationClip.WrapMode.RandomFrame:
				SetFrame((int)clipTime % n);
				break;
			case tk2dSpriteAnimationClip.WrapMode.LoopSection:
			{
				int frame = (int)clipTime;
				int start = Mathf.Clamp(currentClip.loopStart, 0, n - 1);
				if (frame >= start) frame = start + (frame - start) % (n - start);
				SetFrame(frame);
				break;
			}
			case tk2dSpriteAnimationClip.WrapMode.PingPong:
			{
				int period = Math.Max(1, 2 * n - 2);
				int frame = (int)clipTime % period;
				if (frame >= n) frame = period - frame;
				SetFrame(frame);
				break;
			}
			case tk2dSpriteAnimationClip.WrapMode.Once:
			{
				int frame = (int)clipTime;
				if (frame >= n)
				{
					SetFrame(n - 1);
					playing = false;
				}
				else SetFrame(frame);
				break;
			}
			default:
				playing = false;
				break;
		}
	}
}
