/*
 * Keeps the GameObject carrying this component alive across scene loads.
 */
using UnityEngine;

public class AlvaraSDK : MonoBehaviour
{


    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
