using UnityEngine;

public class shelterControl : MonoBehaviour {
	public GameObject shelter;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			// Mouse z is 0, so the shelter lands at the camera's own depth.
			shelter.transform.position = WholeControl.Instance.dragCamera.camera.ScreenToWorldPoint(Input.mousePosition);
			shelter.animation.Play("shelter Ani");
		}
	
	}
	
	void OnGUI(){
	}
}
