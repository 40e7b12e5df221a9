using UnityEngine;

/// <summary>
/// The "not enough diamonds" dialog opened by UIAnimationControl.ShowBuyDiamondConfim(2). Both
/// buttons close it and fade out the dark overlay; Confirm also opens the store.
/// </summary>
public class ConfimBuyDiamondScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	private void Confirm()//去商店购买钻石
	{
		Close();
		WholeControl.Instance.uamc.GetMorePanelGo();
	}

	private void Cancel()
	{
		Close();
	}

	private void Close()
	{
		gameObject.SetActive(false);
		ActiveAnimation.Play(WholeControl.Instance.uamc.UpgradeSprite150, "Alpha to 150", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse);
	}
}
