using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Color cl = new Color(10f,50f,30f,0f);

		// Prints channels as unpadded hex: 10, 50, 30 give "a321e".
		print(System.Convert.ToString((int)cl.r,16)+""+System.Convert.ToString((int)cl.g,16)+""+System.Convert.ToString((int)cl.b,16));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
	}
}
