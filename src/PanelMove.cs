using UnityEngine;

/// <summary>
/// Parallax panel: its name must parse as a float, used as the depth factor.
/// </summary>
public class PanelMove : MonoBehaviour {

    public Camera camera;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () {

        // The y target is (camera y - 10) / 60 times the factor; for example camera y 70 with name
        // 3 gives 3.
        transform.position = Vector3.Lerp(transform.position, new Vector3(0, (camera.transform.position.y-10) / 60 * float.Parse(name), 0), 10 * Time.deltaTime);
	}

}
