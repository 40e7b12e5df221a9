/*
 * A homing projectile that steers toward a target GameObject and removes itself on contact or when
 * the target goes inactive. Init stores the target and role and subscribes Move to
 * ShipControl.HandleUpdate, so movement starts only after Init; OnDisable removes that
 * subscription. OnTriggerEnter applies damage through SendMessage only when the collider is the
 * assigned target and carries the opposite side's tag.
 */
using System;
using UnityEngine;

public class BulletMove : MonoBehaviour
{
    public GameObject target;

    public CustemType.RoleType currType;

    public float moveSpeed;

    public BulletMove()
    {
        this.moveSpeed = 1f;
    }

    public void Init(GameObject target, CustemType.RoleType type)
    {
        this.currType = type;
        this.target = target;
        this.moveSpeed = 1.5f;
        ShipControl.HandleUpdate += new ShipControl.Handle(this.FixedUpdated);
    }

    /// <summary>
    /// Until Init sets a role, currType stays other, so OnTriggerEnter ignores every collision.
    /// </summary>
    private void Awake()
    {
        this.currType = CustemType.RoleType.other;
    }

    private void Start()
    {
    }

    private void FixedUpdated(GameObject e)
    {
        this.Move();
    }

    private void Update()
    {
        if (!this.target.activeSelf)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    private void Move()
    {
        if (this.target.activeSelf)
        {

            // Speed starts at 1.5 from Init and rises by 2 per second of ticks, reaching about 3.5
            // after one second. The heading turns toward the target by at most 2 radians per
            // second.
            base.transform.position += base.transform.up.normalized * this.moveSpeed * Time.deltaTime;
            this.moveSpeed += Time.deltaTime * 2f;
            base.transform.up = Vector3.RotateTowards(base.transform.up, this.target.transform.position - base.transform.position, 2f * Time.deltaTime, 4f * Time.deltaTime);
            if (Vector3.Distance(base.transform.position, this.target.transform.position) < 0.5f)
            {
                UnityEngine.Object.Destroy(base.gameObject);
            }
        }
        else
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (this.currType == CustemType.RoleType.Player)
        {
            if (this.target == other.gameObject && other.gameObject.tag == "Enemy")
            {
                other.gameObject.SendMessage("DecreaseBlood", 3f);
                UnityEngine.Object.Destroy(base.gameObject);
            }
        }
        else if (this.currType == CustemType.RoleType.Enemy && this.target == other.gameObject && other.gameObject.tag == "Player")
        {
            other.gameObject.SendMessage("DecreaseBlood", 50f, SendMessageOptions.DontRequireReceiver);
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    private void OnDisable()
    {
        ShipControl.HandleUpdate -= new ShipControl.Handle(this.FixedUpdated);
    }
}
