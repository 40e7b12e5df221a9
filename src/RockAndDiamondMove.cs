/*
 * Flies a spawned pickup to a screen-anchored point and credits it on arrival. Init subscribes to
 * ShipControl.HandleUpdate and starts movement one second later. The object spins on every tick of
 * that event until it reaches the target. On arrival it pays out diamonds or rock depending on
 * type, unsubscribes and destroys itself.
 */
using UnityEngine;

public class RockAndDiamondMove :MonoBehaviour{
    public Vector3 targetVec;
    private bool isMove;
    public int type;//0，钻石 1，石头
    private int svalue;
    private float speed = 100;

    public void Init(int type,int value)
    {
        this.type = type;
        svalue = value;
        isMove = false;
        // This replaces the field's starting value of 100, and Move then raises speed by 50 per
        // second.
        speed = 10f;
        ShipControl.HandleUpdate += new ShipControl.Handle(FixdUpdated);
        Invoke("StartMove",1f);
    }
    private void StartMove()
    {
        isMove = true;
    }


    private void FixdUpdated(GameObject e)
    {
        if (isMove)
        {
            Move();
        }
        transform.localEulerAngles += new Vector3(0f, 0f, 120f * Time.deltaTime); 
    }
    private void Move()
    {
        if (type == 0)
        {
            // The target is recomputed on every tick from a screen point: 34.375% of the screen
            // width across and 100 pixels up. Because of this it follows the camera, and its z is
            // then pinned to -40.
            targetVec = WholeControl.Instance.mainCamera.ScreenToWorldPoint(new Vector3(0.34375f * Screen.width, 100f, 0f));
            targetVec = new Vector3(targetVec.x, targetVec.y, -40f);
        }
        else if (type == 1)
        {

            targetVec = WholeControl.Instance.mainCamera.ScreenToWorldPoint(new Vector3(0.078125f*Screen.width, 100f, 0f));
            targetVec = new Vector3(targetVec.x, targetVec.y, -40f);
        }
        // Dividing speed by the remaining distance makes each step about speed × deltaTime long.
        // For example, speed 10, distance 50 and deltaTime 0.02 give t = 0.004, which is a
        // 0.2-unit step. Once t reaches 1 the lerp lands on the target and the arrival check
        // fires.
        float t = speed / Vector3.Distance(targetVec, transform.position) * Time.deltaTime;
        speed += Time.deltaTime *50;
        transform.position = Vector3.Lerp(transform.position, targetVec, t );
        if (transform.position == targetVec)
        {
            if (type == 0)
            {
                TDGAVirtualCurrency.OnReward(svalue * 1, "Kill Enemy");
                WholeControl.Instance.bub.AddDiamond(svalue);
            }
            else if (type == 1)
            {
                WholeControl.Instance.ums.AddRock(svalue);
            }
            // This has to be removed as well as destroying the object, or the event would keep
            // calling into it.
            ShipControl.HandleUpdate -= new ShipControl.Handle(FixdUpdated);
            Destroy(this.gameObject);
        }
    }

    void OnDisable()
    {
        ShipControl.HandleUpdate -= new ShipControl.Handle(FixdUpdated);    
    }
}
