using UnityEngine;

/// <summary>
/// Bootstrap: loads the main prefab as soon as the scene starts.
/// </summary>
public class LoadToGame : MonoBehaviour {

    void Awake()
    {
        Instantiate(Resources.Load("Prefabs/MainPrefab"), Vector3.zero, Quaternion.identity);
    }
    // Update is called once per frame
	void Update () {
	
	}
}
