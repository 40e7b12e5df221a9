using UnityEngine;

/// <summary>
/// Confirm hands off to ConfirmWindow.ShowActive.
/// </summary>
public class ActiveWindow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Confirm()
	{
		ConfirmWindow.Instance.ShowActive();
	}
}
