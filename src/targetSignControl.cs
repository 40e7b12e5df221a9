using UnityEngine;


public class targetSignControl : MonoBehaviour {
	public Animation outside;
	public Animation inside;
	public int stepNum =0;
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		AnimationUpdate();
	}
	
	public void AnimationUpdate()
	{
		switch(stepNum)
		{
			// When the opening outside animation stops, this shows inside and starts both aim
			// clips. stepNum becomes 1, so this runs only once.
			case 0:
				if(!outside.isPlaying)
				{
					stepNum++;
					inside.gameObject.SetActive(true);
					outside.Play("aim2");
					inside.Play("aim1");
				}
				break;
		}
	}
	
}
