/*
 * Launches a projectile sprite toward a target point, then turns it into a particle effect that,
 * while it plays, pulls nearby ships toward its centre. Init must run first: it sets the sprite,
 * places a target marker and hooks FixedUpdated onto ShipControl.HandleUpdate. FixedUpdated then
 * drives two states, 0 travelling and 1 active, and OnDisable unhooks the handler when the object
 * is destroyed.
 */
using UnityEngine;

public class BlackHoleMove : MonoBehaviour
{
    public float moveSpeed;
    public Vector3 targetVec;
    private ProptyInfo pti;
    private int state;
    /// <summary>
    /// In state 1, deltaTime counts the seconds spent active and currTime holds its value at the
    /// last scan, so their difference paces the scans.
    /// </summary>
    private float deltaTime;
    private float currTime;
    private ParticleSystem m_Ps;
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
        deltaTime = 0;
        state = 0;
        currTime = 0;
        GameObject sign = Instantiate(Resources.Load("Prefabs/UI/targetSign"), Vector3.zero, Quaternion.identity) as GameObject;
        tsc = sign.GetComponent<targetSignControl>();
        tsc.gameObject.transform.parent = gameObject.transform.parent;
        tsc.transform.position = targetvec;
        ShipControl.HandleUpdate += FixedUpdated;
        // Pushes the projectile 2 units back along z. CheckAll is unaffected because it fixes z at
        // -1.
        transform.position += new Vector3(0, 0, 2);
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
                deltaTime += Time.deltaTime;
                // Lifetime ends when the particle system stops. Destroy only takes effect after
                // the frame, so the scan below may still run on this tick.
                if (!m_Ps.isPlaying)
                {
                    CancelInvoke("Playsound");
                    Destroy(gameObject);
                }
                if (deltaTime - currTime > 0.5f)
                {
                    CheckAll();
                    currTime = deltaTime;
                }
                break;
        }
    }
    private void Move()
    {
        // t is the fraction of the remaining distance covered at moveSpeed units per second, which
        // gives a constant-speed step. For example, speed 5, distance 10 and deltaTime 0.02 give t
        // = 0.01, a step of 0.1 units. Lerp clamps t to 1, so the last step lands exactly on
        // targetVec and the equality below becomes true.
        float t = moveSpeed / Vector3.Distance(transform.position, targetVec) * Time.deltaTime;
        transform.position = Vector3.Lerp(transform.position, targetVec, t);
        if (transform.position == targetVec)
        {
            Destroy(tsc.gameObject);
            GetComponent<MeshRenderer>().enabled = false;
            CreateBlackHole();
            state = 1;
            InvokeRepeating("Playsound", 0f, WholeControl.Instance.soundControl.AudioTimeByID(23));
        }
    }

    private void Playsound()
    {
        WholeControl.Instance.soundControl.PlaySoundR(23);
    }

    /// <summary>
    /// 检查范围内的物体
    /// </summary>
    private void CheckAll()
    {
        // Distance is measured in 3D from a point whose z is fixed at -1, so each ship's own z
        // also counts.
        Vector3 positionV3 = new Vector3(transform.position.x, transform.position.y, -1);
        // The pull radius grows linearly with area: area 110 gives 4 units and area 220 gives 8.
        float currLength = (float)pti.area / 110 * 4;
        for (int i = 0; i < WholeControl.Instance.eshipLists.Count; i++)
        {
            if (Vector3.Distance(positionV3, WholeControl.Instance.eshipLists[i].transform.position) <= currLength)
            {
                if (!WholeControl.Instance.eshipLists[i].GetComponent<BaseHQ>())
                {
                    // Any non-HQ ship in range, enemy or player, is told to spiral toward this
                    // point. EnemyTower accepts only the first such call.
                    WholeControl.Instance.eshipLists[i].SendMessage("ChangeRotateToPoint", positionV3);
                }
            }
        }
        for (int i = 0; i < WholeControl.Instance.pshipLists.Count; i++)
        {
            if (Vector3.Distance(positionV3, WholeControl.Instance.pshipLists[i].transform.position) <= currLength)
            {
                if (!WholeControl.Instance.pshipLists[i].GetComponent<BaseHQ>())
                {
                    WholeControl.Instance.pshipLists[i].SendMessage("ChangeRotateToPoint", positionV3);
                }
            }
        }
    }

    private void CreateBlackHole()
    {
        GameObject blackHole = Instantiate(Resources.Load("Prefabs/Property/heidong"), Vector3.zero, Quaternion.identity) as GameObject;
        blackHole.transform.parent = transform;
        blackHole.transform.localPosition = new Vector3(0, 0, 1);
        ParticleSystem ps = blackHole.particleSystem;
        m_Ps = ps;
        // The effect lasts continueTime, and FixedUpdated ends the object when the system stops.
        // The size uses the same area scale as the pull radius, so area 110 gives size 7.
        ps.startLifetime = (float)pti.continueTime;

        ps.startSize = (float)pti.area / 110 * 7;
        ps.Play();
    }

    private void OnDisable()
    {
        ShipControl.HandleUpdate -= FixedUpdated;
    }
}
