/*
 * Every 4 seconds after an initial delay of time seconds, replays the animation at a random local
 * position once it has stopped.
 */
using UnityEngine;

public class FireParticle : MonoBehaviour
{

    public Animation ps;
    public float time;
	// Use this for initialization
	void Start () {
        InvokeRepeating("Update12", time, 4);
	}
	
	void Update12 ()
    {
        if (!ps.isPlaying)
        {
            transform.localPosition = new Vector3(Random.Range(-30, 30), Random.Range(-500, 100), 0);
            ps.Play();
        }
	}
}
