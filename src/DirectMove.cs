/*
 * Moves a bullet in a straight line to the point where its target stood at Init, then reports a
 * hit or a miss. Init copies the target and speed from the Bullet component, aims the bullet and
 * subscribes Move to ShipControl.HandleUpdate. Update checks for arrival, and DestroyMySelf
 * unsubscribes and removes only this component, not the bullet object.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class DirectMove : MonoBehaviour {
    public GameObject target;

    private Vector3 targetPos;

    private float moveSpeed;

    private bool isMove;

    private Bullet bullet;

    private void Start() {
	}
	
	public void Init() {
		Bullet bulletTemp = base.GetComponent<Bullet>();
		target = bulletTemp.target;
		this.targetPos = target.transform.position;
		this.moveSpeed = (float)bulletTemp.wi.weaponSpeed;
		base.transform.up = this.targetPos - base.transform.position;
		ShipControl.HandleUpdate += new ShipControl.Handle(this.FixedUpdated);
	}

    private void Update() {
        if (this.bullet != null && this.bullet.isMove) {
            // If the target is still alive on arrival it is a hit; if it is inactive or destroyed,
            // the shot is lost.
            if (this.target != null && this.target.activeInHierarchy) {
                if (base.transform.position == this.targetPos) {
                    this.bullet.AttackSuccess();
                    this.DestroyMySelf();
                }
            } else if (base.transform.position == this.targetPos) {
                this.bullet.LoseEfficacy();
                this.DestroyMySelf();
            }
        }
    }

    private void FixedUpdated(GameObject e) {
        Move();
    }

    private void Move() {
        if (this.bullet != null && this.bullet.isMove)
        {
            try
            {
                // t is moveSpeed * deltaTime divided by the remaining distance, so each tick
                // covers moveSpeed * deltaTime units. Speed 10, distance 5 and deltaTime 0.02 give
                // t = 0.04, a 0.2-unit step. Once t reaches 1, Lerp clamps and lands exactly on
                // targetPos, which Update's equality test relies on.
                var t = moveSpeed / Vector3.Distance(this.targetPos, base.transform.position) * Time.deltaTime;
                base.transform.position= Vector3.Lerp(base.transform.position, targetPos , t);
                base.transform.up = this.targetPos - base.transform.position;
            }
            catch (Exception e)
            {
                Debug.LogWarning("Exception : " + e.StackTrace);
            }
        } else {
            // The bullet field starts null, so the first tick only fetches it. Movement begins on
            // a later tick, once isMove is true.
            this.bullet = base.GetComponent<Bullet>();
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
