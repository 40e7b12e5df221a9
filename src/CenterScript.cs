using UnityEngine;
using System.Globalization;

/// <summary>
/// Centre of the upgrade screen: shows the diamond balance on entry. Later changes reach the
/// label through BaseUIBehaviour.AddDiamond when it is the same label as mainDiamond.
/// </summary>
public class CenterScript : MonoBehaviour {
	public UILabel diamond;//钻石

	// Use this for initialization
	void Start () {
	
	}

	public void Init()
	{
		string diamondText = WholeControl.Instance.ppdata.CurrentDiamond.ToString("F", CultureInfo.InvariantCulture);
		diamond.text = diamondText.Substring(0, diamondText.IndexOf('.'));
	}
}
