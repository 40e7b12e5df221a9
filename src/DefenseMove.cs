/*
 * Launches a projectile to a target point, then plays a shield animation that makes player ships
 * within range invincible for a set time. Init must run first: it sizes and hides the animated
 * child, places a target marker and hooks FixedUpdated onto ShipControl.HandleUpdate. FixedUpdated
 * steps through four states: 0 travelling, 1 growing, 2 holding while granting invincibility, and
 * 3 shrinking. After state 3, invincibility is cleared on every player ship and the object is
 * destroyed.
 */
using UnityEngine;

public class DefenseMove : MonoBehaviour
{
    public float moveSpeed;
    public Vector3 targetVec;
    private ProptyInfo pti;
    private int state;
    /// <summary>
    /// Seconds since AniPlay last started a clip. FixedUpdated adds to it and AniPlay resets it, so
    /// it times each animation stage.
    /// </summary>
    public float deltaTime;
    private float currTime;
    public Animation m_Ps;
    private targetSignControl tsc;
    private AudioSource currAudio;
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(ProptyInfo pti, Vector3 targetvec)
    {
        this.pti = pti;
        GetComponent<tk2dSprite>().SetSprite(pti.pictureName);
        GetComponent<tk2dSprite>().Build();
        moveSpeed = (float)pti.moveSpeed;
        targetVec = targetvec;
        // The sprite scale follows area, so area 140 gives 1.0 on x and y. The object itself
        // starts at 0.1 local scale and stays hidden until arrival.
        m_Ps.GetComponent<tk2dSprite>().scale = new Vector3((float)pti.area / 70 * 0.5f, (float)pti.area / 70 * 0.5f, 1);
        m_Ps.GetComponent<tk2dSprite>().Build();
        m_Ps.gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        m_Ps.gameObject.SetActive(false);
        deltaTime = 0;
        state = 0;
        currTime = 0;
        GameObject sign = Instantiate(Resources.Load("Prefabs/UI/targetSign"), Vector3.zero, Quaternion.identity) as GameObject;
        tsc = sign.GetComponent<targetSignControl>();
        tsc.gameObject.transform.parent = gameObject.transform.parent;
        tsc.transform.position = targetvec;
        ShipControl.HandleUpdate += FixedUpdated;
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 刷新
    /// </summary>
    private void FixedUpdated(GameObject e)
    {
        deltaTime += Time.deltaTime;
        switch (state)
        {
            case 0:
                Move();
                break;
            case 1:
                if (AniPlay("Scale to 1", 1, 0.5f))
                {
                    Playsound();
                    // The sound plays once, when the grow stage finishes.
                    state++;
                }

                break;
            case 2:
                if (deltaTime - currTime > 0.5f)
                {
                    currTime = deltaTime;
                }
                // This runs on every tick, so ships entering or leaving range are updated
                // throughout the hold stage.
                CheckPlayer();
                // Holds the looping clip for continueTime seconds before the reverse shrink
                // starts.
                if (AniPlay("Scale to loop", 1f, (float)pti.continueTime))
                {
                    state++;
                }
                break;
            case 3:
                if (AniPlay("Scale to 1", -1, 0.5f))
                {
                    CancelInvoke("Playsound");
                    // Invincibility is cleared on all player ships before destruction, so no ship
                    // stays flagged by this object.
                    ChangeInvincibleToFalse();
                    Destroy(gameObject);
                }
                break;
        }
    }

    private void Move()
    {
        float t = moveSpeed / Vector3.Distance(transform.position, targetVec) * Time.deltaTime;
        transform.position = Vector3.Lerp(transform.position, targetVec, t);
        if (transform.position == targetVec)
        {
            Destroy(tsc.gameObject);
            GetComponent<MeshRenderer>().enabled = false;
            m_Ps.gameObject.SetActive(true);
            state = 1;
        }
    }
    private void Playsound()
    {
        WholeControl.Instance.soundControl.PlaySoundR(22);
    }
    /// <summary>
    /// 检查有无区域内玩家
    /// </summary>
    private void CheckPlayer()
    {
        Vector3 positionV3 = new Vector3(transform.position.x, transform.position.y, -1);
        // The range comes from WholeControl.GetGameLength, not from the area scale that sizes the
        // sprite.
        float currLength = WholeControl.Instance.GetGameLength((float)pti.area);
        for (int i = 0; i < WholeControl.Instance.pshipLists.Count; i++)
        {
            if (Vector3.Distance(positionV3, WholeControl.Instance.pshipLists[i].transform.position) <= currLength)
            {
                if (!WholeControl.Instance.pshipLists[i].GetComponent<BaseHQ>())
                {
                    // In-range non-HQ ships get ChangeInvincibleTrue with this object as sender.
                    // Out-of-range ships, HQ included, get ChangeInvincibleFalse, and an HQ in
                    // range gets neither.
                    WholeControl.Instance.pshipLists[i].SendMessage("ChangeInvincibleTrue", gameObject);
                }
            }
            else
            {
                WholeControl.Instance.pshipLists[i].SendMessage("ChangeInvincibleFalse", gameObject);
            }
        }
    }

    private void ChangeInvincibleToFalse()
    {
        for (int i = 0; i < WholeControl.Instance.pshipLists.Count; i++)
        {
            WholeControl.Instance.pshipLists[i].SendMessage("ChangeInvincibleFalse", gameObject);
        }
    }

    /// <summary>
    /// 控制动画
    /// </summary>
    /// <param name="name">名字</param>
    /// <param name="speed">速度1为正常播放,-1为倒播</param>
    /// <param name="continueTime">局部循环</param>
    private bool AniPlay(string name, float speed,float continueTime)
    {
        // A call that finds the clip not playing starts it again, zeroes deltaTime and returns
        // false. True comes only when the clip is still playing and more than continueTime seconds
        // have passed since it started.
        if (!m_Ps.IsPlaying(name))
        {
            m_Ps.Stop();
            if (speed < 0)
            {
                // A negative speed plays the clip backwards, so it is first set to its end and
                // reverse playback starts from the last frame.
                m_Ps[name].time = m_Ps[name].length;
            }
            m_Ps[name].speed = speed;
            m_Ps.Play(name);
            deltaTime = 0;
        }
        else
        {
            if (!m_Ps.IsPlaying(name))
            {
                return true;
            }
            if (deltaTime > continueTime)
            {
                return true;
            }
        }
        return false;
    }

    private void OnDisable()
    {
        ShipControl.HandleUpdate -= FixedUpdated;
    }
}
