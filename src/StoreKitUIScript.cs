/*
 * Keeps a static handle to an enabled instance: the first to enable while it is empty claims it,
 * and any disable clears it.
 */
using UnityEngine;

public class StoreKitUIScript : MonoBehaviour 
{
    private static StoreKitUIScript instance = null;
    public static StoreKitUIScript Instance
    {
        get
        {
            return instance;
        }
    }
    void OnEnable()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void OnDisable()
    {
        instance = null;
    }
}
