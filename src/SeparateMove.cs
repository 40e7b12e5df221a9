/*
 * Drives a stretched, animated bullet that spans from its start to its target and can branch to
 * further targets. Init reads the target, speed and WeaponInfo from the Bullet component,
 * stretches the y scale to the distance and subscribes to ShipControl.HandleUpdate. Each tick runs
 * a two-step state machine. State 0 waits for Bullet.isMove, then plays the animation, spawns the
 * hit particle and, for a first bullet only, branches. State 1 calls AttackSuccess(true) once the
 * animation has stopped. A null target ends the bullet with LoseEfficacy.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class SeparateMove : MonoBehaviour {
    public GameObject target;

    private Vector3 targetPos;

    private Vector3 secondPos;

    private float moveSpeed;

    private float maxSpeed;

    private Bullet bullet;

    /// <summary>
    /// Value 0 means waiting to start and 1 means waiting for the animation to finish.
    /// </summary>
    private int state;

    private bool isFirst;

    private int findCount;

    private float area;

    private void Start()
    {
    }
    
    public void Init(bool isfirst, int count, float area) {
		this.isFirst = isfirst;
		this.bullet = base.GetComponent<Bullet>();
		this.target = this.bullet.target;
		this.targetPos = this.target.transform.position;
		this.moveSpeed = (float)this.bullet.wi.weaponSpeed;
		state = 0;
        base.transform.up = (this.targetPos - base.transform.position).normalized;
		// The y scale is the distance / 4, so a target 8 units away gives a y scale of 2, while x
		// keeps its current value.
		base.transform.localScale = new Vector3(base.transform.localScale.x, Vector3.Distance(base.transform.position, this.targetPos) / 4f, 1f);
		this.findCount = count;
		this.area = area;
		ShipControl.HandleUpdate += new ShipControl.Handle(this.FixedUpdated);
	}

    private void Update()
    {
    }

    private void FixedUpdated(GameObject e) {
        // Unity's overloaded null check makes this false once the component has been destroyed.
        if (this != null) {
            switch (state) {
                case 0:
                if (this.bullet != null && this.bullet.isMove) {
                    base.GetComponent<tk2dSpriteAnimator>().Play(this.bullet.wi.name);
                    state = 1;
                    if (this.target != null)
                    {
                        this.bullet.InitHitParticle(this.bullet.wi.hitParticaleName, this.target.transform.position);
                    }
                    // isFirst is cleared after branching, and branch bullets are created with
                    // isfirst false, so chains go only one level deep.
                    if (isFirst) {
                        FindTarget();
                        isFirst = false;
                    }
                }
                    break;
                case 1:
                    this.Move();
                    break;
            }
            
        }
        if (target == null) {
            this.bullet.LoseEfficacy();
            this.DestroyMySelf();
        }
    }

    private void Move() {
        if (this.bullet != null && this.bullet.isMove) {
            if (!base.GetComponent<tk2dSpriteAnimator>().IsPlaying(this.bullet.wi.name)) {
                this.bullet.AttackSuccess(true);
            }
        } else {
            this.bullet = base.GetComponent<Bullet>();
        }
    }

    /// <summary>
    /// Spawns up to findCount extra bullets from targetPos toward ships on the opposite side that
    /// lie within GetGameLength(area + 48) of targetPos. The original target is skipped and ships
    /// are taken in list order, so with findCount 2 only the first two qualifying ships get a
    /// bullet. Each branch receives count 1 and area 10.
    /// </summary>
    private void FindTarget() {
        int count = 0;
        if (bullet.bulletType == CustemType.RoleType.Player) {
            float length = WholeControl.Instance.GetGameLength(area + 48f);
            for (int i = 0; i < WholeControl.Instance.eshipLists.Count; i++) {
                if (count == findCount) {
                    return;
                }
                if (WholeControl.Instance.eshipLists[i] != bullet.target
                    && Vector3.Distance(targetPos, WholeControl.Instance.eshipLists[i].transform.position) < length) {
                    WholeControl.Instance.bc.Excute6(bullet.parent, targetPos, bullet.wi, WholeControl.Instance.eshipLists[i], bullet.bulletType, bullet.power, false, 1, 10f);
                    count ++;
                }
            }
        } else if (bullet.bulletType == CustemType.RoleType.Enemy) {
            float length =WholeControl.Instance.GetGameLength(area + 48f);
            for (int i = 0; i < WholeControl.Instance.pshipLists.Count; i++) {
                if (count == findCount)
                {
                    return;
                }
                if (WholeControl.Instance.pshipLists[i] != bullet.target
                    && Vector3.Distance(targetPos,WholeControl.Instance.pshipLists[i].transform.position) < length)
                {
                    WholeControl.Instance.bc.Excute6(bullet.parent, targetPos, bullet.wi, WholeControl.Instance.pshipLists[i], bullet.bulletType, bullet.power, false, 1, 10f);
                    count ++;
                }
                
            }
        }
    }

    private void DestroyMySelf()
    {
        this.target = null;
        ShipControl.HandleUpdate -= new ShipControl.Handle(this.FixedUpdated);
        UnityEngine.Object.Destroy(this);
    }

    private void OnDisable()
    {
        ShipControl.HandleUpdate -= new ShipControl.Handle(this.FixedUpdated);
    }
}
