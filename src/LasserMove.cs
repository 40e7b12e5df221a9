/*
 * Launches a two-part projectile to a target point, swings its left and right halves out to the
 * screen sides, then spawns a horizontal laser that damages enemies in a band around its height
 * for a set time. Init must run first; it hooks FixedUpdated onto ShipControl.HandleUpdate. The
 * states run 0 travelling, 1 spreading the halves and 2 firing, and the object destroys itself
 * once continueTime has passed in state 2. OnDisable unhooks the handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class LasserMove : MonoBehaviour
{
    public List<GameObject> enemyList = new List<GameObject>();
    public GameObject m_LeftSprite;
    public GameObject m_RightSprite;
    private float m_LeftSpeed;
    private float m_RightSpeed;
    private float m_LeftRotate;
    private float m_RightRotate;
    /// <summary>
    /// 移动速度
    /// </summary>
    private float moveSpeed;
    /// <summary>
    /// 目标坐标
    /// </summary>
    public Vector3 targetVec;
    private int state;
    private ProptyInfo pti;
    private float deltaTime;
    private float currTime;
    /// <summary>
    /// Minimum number of seconds between damage checks in state 2.
    /// </summary>
    private float delTime;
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
        m_LeftSprite.GetComponent<tk2dSprite>().SetSprite(pti.pictureName);
        m_LeftSprite.GetComponent<tk2dSprite>().Build();
        m_RightSprite.GetComponent<tk2dSprite>().SetSprite(pti.pictureName);
        m_RightSprite.GetComponent<tk2dSprite>().Build();
        targetVec = targetvec;
        moveSpeed = (float)pti.moveSpeed;
        deltaTime = 0;
        state = 0;
        // Sets 0.04 s between checks. At most one check runs per tick, so the real rate is capped
        // by the tick rate.
        delTime = 0.04f;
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
        switch (state)
        {
            case 0:
                Move();
                break;
            case 1:
                MoveToSide();
                break;
            case 2:
                deltaTime += Time.deltaTime;
                // Destroy only takes effect after the frame, so a final check below may still run
                // on this tick.
                if (deltaTime >= pti.continueTime)
                {
                    CancelInvoke("Playsound");
                    Destroy(gameObject);
                }
                if (deltaTime - currTime >= delTime)
                {
                    CheckEnemy();
                    currTime = deltaTime;
                }
                break;
        }
    }

    private void Playsound()
    {
        WholeControl.Instance.soundControl.PlaySoundR(21);
    }
    private void Move()
    {
        // Constant-speed step: t is moveSpeed*deltaTime over the remaining distance, and Lerp's
        // clamp to 1 makes the final step land exactly on targetVec.
        float t = moveSpeed / Vector3.Distance(transform.position, targetVec) * Time.deltaTime;
        transform.position = Vector3.Lerp(transform.position, targetVec, t);
        if (transform.position == targetVec)
        {
            Destroy(tsc.gameObject);
            // The speeds are chosen so each half covers its distance to x = ±6.5 (at z -2) in
            // about 2 seconds and its turn to 270 or 90 degrees in about 1.5 seconds. For example,
            // a half 3 units from its side moves at 1.5 units per second.
            m_LeftSpeed = Vector3.Distance(m_LeftSprite.transform.position, new Vector3(-6.5f, m_LeftSprite.transform.position.y, -2)) / 2;
            m_RightSpeed = Vector3.Distance(m_RightSprite.transform.position, new Vector3(6.5f, m_RightSprite.transform.position.y, -2)) / 2;
            m_LeftRotate = Quaternion.Angle(m_LeftSprite.transform.rotation, Quaternion.Euler(new Vector3(0, 0, 270))) / 1.5f;
            m_RightRotate = Quaternion.Angle(m_RightSprite.transform.rotation, Quaternion.Euler(new Vector3(0, 0, 90))) / 1.5f;
            state = 1;
        }
    }

    private void MoveToSide()
    {
        Vector3 leftTarget = new Vector3(-6.5f, m_LeftSprite.transform.position.y, -2);
        // Position and rotation use the same constant-rate step, so each half moves at m_LeftSpeed
        // or m_RightSpeed and turns at roughly m_LeftRotate or m_RightRotate degrees per second
        // until it reaches its target.
        float t = m_LeftSpeed / Vector3.Distance(m_LeftSprite.transform.position, leftTarget) * Time.deltaTime;
        m_LeftSprite.transform.position = Vector3.Lerp(m_LeftSprite.transform.position, leftTarget, t);
        t = m_LeftRotate / Quaternion.Angle(m_LeftSprite.transform.rotation, Quaternion.Euler(new Vector3(0, 0, 270))) * Time.deltaTime;
        m_LeftSprite.transform.rotation = Quaternion.Lerp(m_LeftSprite.transform.rotation, Quaternion.Euler(new Vector3(0, 0, 270)), t);

        Vector3 rightTarget = new Vector3(6.5f, m_RightSprite.transform.position.y, -2);
        t = m_RightSpeed / Vector3.Distance(m_RightSprite.transform.position, rightTarget) * Time.deltaTime;
        m_RightSprite.transform.position = Vector3.Lerp(m_RightSprite.transform.position, rightTarget, t);
        t = m_RightRotate / Quaternion.Angle(m_RightSprite.transform.rotation, Quaternion.Euler(new Vector3(0, 0, 90))) * Time.deltaTime;
        m_RightSprite.transform.rotation = Quaternion.Lerp(m_RightSprite.transform.rotation, Quaternion.Euler(new Vector3(0, 0, 90)), t);


        // Only the positions gate the switch to firing; the rotations are not checked.
        if (m_LeftSprite.transform.position == leftTarget && m_RightSprite.transform.position == rightTarget)
        {
            CreateLasser();
            InvokeRepeating("Playsound", 0f, WholeControl.Instance.soundControl.AudioTimeByID(21));
            state = 2;
        }
    }

    private void CheckEnemy()
    {
        Vector3 positionV3 = transform.position;
        for (int i = 0; i < WholeControl.Instance.eshipLists.Count; i++)
        {
            // An enemy is hit when its y is within 3 units of this object's y, whatever its x.
            if (Mathf.Abs(WholeControl.Instance.eshipLists[i].transform.position.y - positionV3.y) < 3)
            {
                if (!WholeControl.Instance.eshipLists[i].GetComponent<BaseHQ>())
                {
                    // HQ objects are skipped. Each hit passes power to DecreaseBlood, so against a
                    // turret, 30 power and 10 defense remove 20 per check.
                    WholeControl.Instance.eshipLists[i].SendMessage("DecreaseBlood", (float)pti.power);
                }
            }
        }
    }

    private void CreateLasser()
    {
        GameObject laser = Instantiate(Resources.Load("Prefabs/Property/" + pti.pictureName), Vector3.zero, Quaternion.identity) as GameObject;
        laser.transform.parent = transform;
        laser.transform.position = new Vector3(0, transform.position.y, 0);
    }
    private void OnDisable()
    {
        ShipControl.HandleUpdate -= FixedUpdated;
    }
}
