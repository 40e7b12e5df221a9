/*
 * Spins the object about the world up axis around a target, or around the origin when there is
 * none.
 */
using UnityEngine;
using LitJson;

[ExecuteInEditMode]
public class SceneSripte : MonoBehaviour {
	public GameObject target;
	public float MoveSpeed = 5;
	
	void Start () {
	}
	
	// Update is called once per frame
	
	public void Update () {
		if(target ==null)
		{
			// The angle is in degrees per frame, so speed depends on frame rate.
			transform.RotateAround(Vector3.zero,Vector3.up,MoveSpeed);
		}
		else
		{
			transform.RotateAround(target.transform.position,Vector3.up,MoveSpeed);
		}
	}
	
	
	
}
