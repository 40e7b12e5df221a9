/*
 * Runs a stationary enemy turret. It registers with the minimap and the shared enemy list, waits
 * for a target handed in through TriggleEnemy, turns its barrel toward that target and fires
 * bullets through WholeControl's bullet controller on a cooldown. FixedUpdated, hooked onto
 * ShipControl.HandleUpdate by Init, either aims and fires (state 0) or, once ChangeRotateToPoint
 * arrives, spirals into a point (state 1). DecreaseBlood only marks the turret dead; the next
 * update calls Died, which unregisters it everywhere, grants the reward and destroys it.
 */
using UnityEngine;

public class EnemyTower : MonoBehaviour
{
    public bool isShoot = false;
    public tk2dSprite shipSprite;
    public tk2dSprite paoSprite;
    public GameObject paoParent;
    public tk2dSprite bloodSprite;
    public GameObject currEnemy;

    private GameObject colliderPlayer;
    public TowerInfo ti;
    public bool isAlive = false;
    public float blood;
    private Vector3 targetVector;
    /// <summary>
    /// Holds ShipControl.TotalTime at the last shot, or 0 before any shot. It serves both as the
    /// start of the firing cooldown and as the start of the 5-second give-up timer.
    /// </summary>
    private float deltaTime;
    private float intervalTime;
    private float towerArealength;
    private bool isFirstShoot;
    /// <summary>
    /// 0 aims and fires and 1 spirals into targetVector; only Init sets it back to 0.
    /// </summary>
    private int state = 0;
    private bool isInvincible = false;
    private float maxBlood;
    /// <summary>
    /// Uniform scale that shrinks toward 0.1 during the spiral.
    /// </summary>
    public float lengthPar = 1;
	// Use this for initialization
    void Start()
	{
        deltaTime = 0;
	}
    /// <summary>
    /// 初始化敌人信息
    /// </summary>
    /// <param name="tempti"></param>
    public void Init(TowerInfo tempti)
    {
        tag = "Enemy";
        // Only direct children are retagged. Shoot fires only while this object's own tag is
        // Enemy.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).tag = "Enemy";
        }
        ti = tempti;
        blood = (float)ti.blood;
        paoSprite.SetSprite(ti.name + "-1");
        shipSprite.Build();
        shipSprite.SetSprite(ti.name + "-2");
        shipSprite.Build();
        // The health bar's x scale is remaining blood over maximum blood, so it starts at 1.
        bloodSprite.scale = new Vector3(blood / (float)ti.blood, bloodSprite.scale.y, bloodSprite.scale.z);
        bloodSprite.color = new Color32(255, 90, 0, 255);
        bloodSprite.Build();
        paoParent.transform.up = paoParent.transform.eulerAngles;
        MiniMap.instance.shiplists.Add(gameObject);
        ShipControl.HandleUpdate += FixedUpdated;
        shipSprite.transform.eulerAngles = new Vector3(0, 0, 180);
        towerArealength = WholeControl.Instance.GetGameLength((float)ti.attackArea);
        isAlive = true;
        currEnemy = null;
        gameObject.GetComponent<ShipState>().currEnemyType = CustemType.CurrEnemyType.no;
        WholeControl.Instance.EshipAdd(gameObject);
        state = 0;
    }
    /// <summary>
    /// 刷新
    /// </summary>
    private void FixedUpdated(GameObject e)
    {
        // Death set by DecreaseBlood is handled here on the next tick rather than inside the
        // damage call.
        if (!isAlive)
        {
            Died();
            return;
        }
        switch (state)
        {
            case 0:
                Move();
                break;
            case 1:
                RotateToPointMove();
                break;
        }
    }
    private void Update()
    {
        // Drops a target that was destroyed or deactivated. This check runs every frame,
        // independent of HandleUpdate.
        if (currEnemy == null || !currEnemy.activeInHierarchy)
        {
            TriggleEnemyExit();
        }
    }
    /// <summary>
    /// 移动到目标
    /// </summary>
    private void Move()
    {
        // Without a target, or before range is confirmed, the barrel idles by turning at -20
        // degrees per second about z.
        if (currEnemy == null || !isShoot)
        {
            paoParent.transform.eulerAngles += new Vector3(0, 0, -20 * Time.deltaTime);
            if (currEnemy == null)
            {
                return;
            }

            // Targeting an HQ sets the type to cout even when in range, while any other target in
            // range sets cin.
            if (Vector3.Distance(transform.position, currEnemy.transform.position) <= towerArealength)
            {
                if (currEnemy.GetComponent<BaseHQ>())
                {
                    gameObject.GetComponent<ShipState>().currEnemyType = CustemType.CurrEnemyType.cout;
                }
                else
                {
                    gameObject.GetComponent<ShipState>().currEnemyType = CustemType.CurrEnemyType.cin;
                }
                isShoot = true;
            }
            else
            {
                gameObject.GetComponent<ShipState>().currEnemyType = CustemType.CurrEnemyType.cout;
                isShoot = false;
                // If the target has been out of range for more than 5 seconds since the last shot
                // (counted from 0 before the first shot), it is dropped.
                if (ShipControl.TotalTime - deltaTime > 5)
                {
                    TriggleEnemyExit();
                }
            }
        }
        else
        {
            targetVector = currEnemy.transform.position;
            Vector3 dirVector = paoParent.transform.position - targetVector;
            // The barrel's up axis turns toward the direction from the target to the barrel, at
            // most 1 radian per second. As a result, up ends pointing away from the target.
            paoParent.transform.up = Vector3.RotateTowards(paoParent.transform.up, dirVector.normalized, 1 * Time.deltaTime, 2 * Time.deltaTime);
            if (Vector3.Distance(transform.position, currEnemy.transform.position) <= towerArealength)
            {
                if (currEnemy.GetComponent<BaseHQ>())
                {
                    gameObject.GetComponent<ShipState>().currEnemyType = CustemType.CurrEnemyType.cout;
                }
                else
                {
                    gameObject.GetComponent<ShipState>().currEnemyType = CustemType.CurrEnemyType.cin;
                }
                isShoot = true;
            }
            else
            {
                gameObject.GetComponent<ShipState>().currEnemyType = CustemType.CurrEnemyType.cout;
                isShoot = false;
                if (ShipControl.TotalTime - deltaTime > 5)
                {
                    TriggleEnemyExit();
                }
            }
            // Fires only when all three hold: aimed within 2.5 degrees, target in range, and at
            // least intervalTime (the shootSpeed) seconds since the last shot.
            if (Vector3.Angle(paoParent.transform.up, paoParent.transform.position - targetVector) < 2.5f && isShoot && ShipControl.TotalTime - deltaTime >= intervalTime)
            {
                Shoot();
            }
        }
    }

    private void RotateToPointMove()
    {
        Vector3 dirVector = transform.position - targetVector;
        // Each call rotates the offset from the centre by 100*deltaTime degrees and shrinks it by
        // 1 percent. An offset of 4 therefore falls below 0.5 after about 207 calls, and Died
        // runs.
        dirVector = Quaternion.Euler(0, 0, 100 * Time.deltaTime) * dirVector;
        lengthPar = Mathf.Lerp(lengthPar, 0.1f, Time.deltaTime * 0.2f);
        dirVector *= 0.99f;
        transform.position = targetVector + dirVector;
        transform.localScale = new Vector3(lengthPar, lengthPar, 1);
        transform.Rotate(new Vector3(0, 0, 200 * Time.deltaTime));
        if (dirVector.magnitude < 0.5f)
        {
            Died();
        }
    }

    public void ChangeRotateToPoint(Vector3 targetvec)
    {
        // Only the first call takes effect, so later black-hole scans do not move the centre of
        // the spiral.
        if (state != 1)
        {
            state = 1;
            targetVector = targetvec;
        }
    }
    /// <summary>
    /// 开启射击
    /// </summary>
    /// <param name="enemy"></param>
    public void TriggleEnemy(GameObject enemy)
    {
        currEnemy = enemy;
        gameObject.GetComponent<ShipState>().currEnemyType = CustemType.CurrEnemyType.has;
        StartShoot((float)ti.shootSpeed);
    }
    /// <summary>
    /// 关闭射击
    /// </summary>
    public void TriggleEnemyExit()
    {
        StopShoot();
        currEnemy = null;
        gameObject.GetComponent<ShipState>().currEnemyType = CustemType.CurrEnemyType.no;
    }
    /// <summary>
    /// 矫正x轴
    /// </summary>
    public void CrrectxValue(GameObject obj)
    {
        
    }
    /// <summary>
    /// 矫正x矫正退出
    /// </summary>
    public void CrrectxValueExit(GameObject obj)
    {
        
    }
    /// <summary>
    /// 开始射击
    /// </summary>
    private void StartShoot(float invertal)
    {
        isFirstShoot = true;
        intervalTime = invertal;
    }
    /// <summary>
    /// 停止射击
    /// </summary>
    private void StopShoot()
    {
        isShoot = false;
    }
    private void Shoot()
    {
        // Drops the target instead of firing if either object is inactive.
        if (!gameObject.activeSelf || !currEnemy.gameObject.activeSelf)
        {
            TriggleEnemyExit();
            return;
        }
        if (gameObject.tag == "Enemy")
        {
            WeaponModeInfo wmInfo = WholeControl.Instance.weaponmodeData.allWeaponModeInfo[ti.weapon];
            WholeControl.Instance.bc.InitBullet(gameObject, wmInfo, currEnemy, CustemType.RoleType.Enemy, (float)ti.power, ti.wCount, (float)ti.attackArea);
        }
        // Restarts both the cooldown and the 5-second range timer.
        deltaTime = ShipControl.TotalTime;
    }
    /// <summary>
    /// 死亡
    /// </summary>
    void Died()
    {
        WholeControl.Instance.soundControl.PlaySound(7);
        TriggleEnemyExit();
        isAlive = false;
        // Unhooking here stops FixedUpdated from calling Died again. The reward below still reads
        // ti, so ti is cleared only afterwards.
        ShipControl.HandleUpdate -= FixedUpdated;
        // Removed from both the tower list and the shared enemy list, so later scans and Clear no
        // longer see it.
        TowerControl.Instance.allEnemyTower.Remove(gameObject);
        WholeControl.Instance.EshipRemove(gameObject);
        UIMainScripts.Instance.AddRockValue(transform.position, ti.reward, ti.rewardDiamond);
        WholeControl.Instance.grc.enemyCount++;
        DieEffect();
        ti = null;
        Destroy(gameObject);
    }
    private void DieEffect()
    {
        WholeControl.Instance.InstantiateOther("Prefabs/NpcBomb/zhanjibaozha1", transform.position);
    }

    private void OnDisable()
    {
        ShipControl.HandleUpdate -= FixedUpdated;
    }

    public void ChangeInvincible(bool isbool)
    {
        isInvincible = isbool;
    }

    public void DecreaseBlood(float Invalue)
    {
        if (!isAlive)
        {
            return;
        }
        // Damage is reduced by defense and floored at 0; for example 30 power against 10 defense
        // removes 20.
        float damage = Invalue - (float)ti.defense;
        if (damage <= 0)
        {
            damage = 0;
        }
        blood -= damage;
        // Blood is clamped at 0, and only an exact 0 marks death. For example, 40 of 100 left
        // draws the bar at 0.4.
        blood = blood >= 0 ? blood : 0;
        bloodSprite.scale = new Vector3(blood / (float)ti.blood, bloodSprite.scale.y, bloodSprite.scale.z);
        bloodSprite.Build();
        if (blood == 0)
        {
            isAlive = false;
        }
    }

}
