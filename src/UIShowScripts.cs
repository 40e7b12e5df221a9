/*
 * Keeps a static reference to the enabled instance, and on Awake loads the XML data before caching
 * the shared GameData object.
 */
using UnityEngine;

using LitJson;



public class UIShowScripts : MonoBehaviour
{	
	public static UIShowScripts instance = null;

    public GameData gameData;
	
	void OnEnable()	{
		if (UIShowScripts.instance == null)
		{
			UIShowScripts.instance = this;
		}
	}

	void OnDisable ()
	{
		UIShowScripts.instance = null;
	}
	
	void Awake ()
	{
		XMLControl.Instance.LoadXMLNow();
		
		gameData = GameData.Instance;
	}

	void Update ()
	{
	}

}
