/*
 * When the object starts, it sends a help upload through TalkingDataSDK.
 */
using UnityEngine;


public class SpriteTest : MonoBehaviour
{
    public GameObject m_AchieveDraggle;
    public GameObject m_dragContext;
    public GameObject m_Spritebg;

    void Start()
    {
        TalkingDataSDK.Instance.UploadHelp();
    }

    void Update()
    {

    }
}
