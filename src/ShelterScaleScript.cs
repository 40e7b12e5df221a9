using UnityEngine;

/// <summary>
/// Tutorial highlight: placed on a step's child "0" and shrunk from the scale it was given down
/// to 1 over the given time, so it closes in on what the player should tap.
/// </summary>
public class ShelterScaleScript : MonoBehaviour {
	public GameObject currGobj;//当前指引的对象
	private Vector3 startScale;
	private float scaleTime;
	private float currTime;

	// Use this for initialization
	void Start () {
	
	}

	public void Init(Vector3 localPos, float time, GameObject gobj)
	{
		currGobj = gobj;
		transform.localPosition = localPos;
		startScale = transform.localScale;
		scaleTime = time;
		currTime = 0;
	}

	// Update is called once per frame
	void Update () {
		if (currTime < scaleTime)
		{
			currTime += Time.deltaTime;
			transform.localScale = Vector3.Lerp(startScale, Vector3.one, currTime / scaleTime);
		}
	}
}
