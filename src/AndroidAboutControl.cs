using UnityEngine;

public class AndroidAboutControl : MonoBehaviour {
	public GameObject CMCC;
	public GameObject CTCC;
	public GameObject CUCC;
	public GameObject Alvara;
	void Awake()
	{
		// Only CTCC is enabled here. The other objects keep their scene state.
		CTCC.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
