/*
 * Ends an effect object once its particle system or tk2d animator clip stops playing, either
 * destroying it or returning it to LowQulityPool.
 */
using UnityEngine;

public class ParticleLife : MonoBehaviour
{
    public bool userForPool = false;

    void Start()
    {
    }

    void Play()
    {
        if (particleSystem)
        {
            particleSystem.Play();
        }
        else if (GetComponent<tk2dSpriteAnimator>())
        {
            GetComponent<tk2dSpriteAnimator>().Play("dahuohua");
        }
    }

    void LateUpdate()
    {
        if (particleSystem && !particleSystem.isPlaying)
        {
            // The object is destroyed unless pooling is on globally and this object opted in
            // through userForPool.
            if (!LowQulityPool.Instance.isUserPool || !userForPool)
            {
                Destroy(this.gameObject);
            }
            else if (userForPool)
            {
                LowQulityPool.Instance.Despawn(this.transform);
            }
        }

        // The animator path despawns without checking either pooling flag.
        if (GetComponent<tk2dSpriteAnimator>() && !GetComponent<tk2dSpriteAnimator>().IsPlaying("dahuohua"))
        {
            LowQulityPool.Instance.Despawn(this.transform);
        }
    }
}
