// Stand-in for NGUI 2.x ActiveAnimation and the AnimationOrTween enums: plays a legacy Animation clip
// forward or in reverse, then reports the end (onFinished, then eventReceiver.callWhenFinished) and
// deactivates the object when the direction matches the disable condition.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
	public enum EnableCondition { DoNothing = 0, EnableThenPlay = 1 }
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}

/// <summary>Added to an Animation's object by Play. The engine's Animation advances the clip (at its
/// speed: +1 forward, -1 in reverse); this component's Update sees when it has run out.</summary>
public class ActiveAnimation : MonoBehaviour
{
	public delegate void OnFinished(ActiveAnimation anim);

	public OnFinished onFinished;
	public GameObject eventReceiver;
	public string callWhenFinished;

	Animation mAnim;
	string mClip;
	AnimationOrTween.Direction mLastDirection = AnimationOrTween.Direction.Toggle;
	AnimationOrTween.Direction mDisableDirection = AnimationOrTween.Direction.Toggle;
	bool mNotify = false;

	List<AnimationState> States()
	{
		List<AnimationState> l = new List<AnimationState>();
		if (mAnim == null) return l;
		AnimationState s = mAnim[mClip];
		if (s != null) l.Add(s);
		return l;
	}

	/// <summary>True while the clip still runs in the direction it was played.</summary>
	public bool isPlaying
	{
		get
		{
			if (mAnim == null) return false;
			foreach (AnimationState state in States())
			{
				if (!mAnim.IsPlaying(state.name)) continue;
				if (mLastDirection == AnimationOrTween.Direction.Forward) { if (state.time < state.length) return true; }
				else if (mLastDirection == AnimationOrTween.Direction.Reverse) { if (state.time > 0f) return true; }
				else return true;
			}
			return false;
		}
	}

	void Update()
	{
		if (mAnim == null) { enabled = false; return; }
		if (isPlaying) return;
		enabled = false;
		if (!mNotify) return;
		mNotify = false;
		if (onFinished != null) onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		if (mDisableDirection != AnimationOrTween.Direction.Toggle && mLastDirection == mDisableDirection)
			NGUITools.SetActive(gameObject, false);
	}

	void Play(string clipName, AnimationOrTween.Direction playDirection)
	{
		if (mAnim == null) return;
		enabled = true;
		if (playDirection == AnimationOrTween.Direction.Toggle)
			playDirection = mLastDirection != AnimationOrTween.Direction.Forward ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse;
		mClip = clipName;
		if (!mAnim.IsPlaying(clipName)) mAnim.Play(clipName);
		foreach (AnimationState state in States())
		{
			state.speed = Mathf.Abs(state.speed) * (int)playDirection;
			if (playDirection == AnimationOrTween.Direction.Reverse && state.time == 0f) state.time = state.length;
			else if (playDirection == AnimationOrTween.Direction.Forward && state.time == state.length) state.time = 0f;
		}
		mLastDirection = playDirection;
		mNotify = true;
	}

	/// <summary>Plays the clip in the direction. An inactive object is activated first with
	/// EnableThenPlay; with DoNothing nothing plays and the result is null. The callbacks are cleared:
	/// set them on the result.</summary>
	public static ActiveAnimation Play(Animation anim, string clipName, AnimationOrTween.Direction playDirection, AnimationOrTween.EnableCondition enableBeforePlay, AnimationOrTween.DisableCondition disableCondition)
	{
		if (anim == null) return null;
		if (!NGUITools.GetActive(anim.gameObject))
		{
			if (enableBeforePlay != AnimationOrTween.EnableCondition.EnableThenPlay) return null;
			NGUITools.SetActive(anim.gameObject, true);
			foreach (UIPanel p in anim.gameObject.GetComponentsInChildren<UIPanel>()) p.Refresh();
		}
		ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
		if (aa == null) aa = anim.gameObject.AddComponent<ActiveAnimation>();
		aa.mAnim = anim;
		aa.mDisableDirection = (AnimationOrTween.Direction)(int)disableCondition;
		aa.eventReceiver = null;
		aa.callWhenFinished = null;
		aa.onFinished = null;
		aa.Play(clipName, playDirection);
		return aa;
	}
}
