/*
 * Slides a UI object away by the offset between two marker objects, later returns it to its first
 * recorded position, and sends a message on arrival. StartMoveFront and StartMoveBack set the
 * target and the move type. Update steps the object each frame while the type is directMove. isOut
 * stops either direction from starting twice in a row.
 */
using UnityEngine;

public class UIAnimationMove : MonoBehaviour
{
    public GameObject m_MyCenterPos;
    public GameObject m_BottumPos;
    public CustemType.UIMoveType umtype;

    private Vector3 m_TargetVec;
    public Vector3 m_OldVec = Vector3.zero;

    /// <summary>
    /// Chooses when fuctionName is sent without an override: true means after moving out, false
    /// means after moving back.
    /// </summary>
    public bool isFront = true;

    private bool isOut;

    public GameObject target;
    public string fuctionName;
    public bool isSetTarget;

    /// <summary>
    /// Set by the overloads that take a target. While isSetTarget is on, these replace target and
    /// fuctionName for one arrival.
    /// </summary>
    private GameObject target2;
    private string fuctionName2;

    // Use this for initialization
    private void Awake()
    {
        m_OldVec = Vector3.zero;
        isOut = false;
        isSetTarget = false;
    }

    public void StartMoveFront(CustemType.UIMoveType type)
    {
        if (!isOut)
        {
            ReDecaulatePos();
            umtype = type;
            // UIAnchor is turned off so it no longer positions the object while it moves.
            GetComponent<UIAnchor>().enabled = false;
            isOut = true;
        }
    }

    public void StartMoveBack(CustemType.UIMoveType type)
    {
        if (isOut)
        {
            m_TargetVec = m_OldVec;
            umtype = type;
            isOut = false;
        }
    }

    public void StartMoveFront(CustemType.UIMoveType type, GameObject target, string function)
    {
        if (!isOut)
        {
            ReDecaulatePos();
            umtype = type;
            GetComponent<UIAnchor>().enabled = false;
            isOut = true;
            target2 = target;
            fuctionName2 = function;
            isSetTarget = true;
        }
    }

    public void StartMoveBack(CustemType.UIMoveType type, GameObject target, string function)
    {
        if (isOut)
        {
            m_TargetVec = m_OldVec;
            umtype = type;
            isOut = false;
            target2 = target;
            fuctionName2 = function;
            isSetTarget = true;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        switch (umtype)
        {
            case CustemType.UIMoveType.directMove:
                if (DirectMove())
                {
                    umtype = CustemType.UIMoveType.other;
                    if (isSetTarget)
                    {
                        if (target2 != null && !string.IsNullOrEmpty(fuctionName2))
                        {
                            target2.SendMessage(fuctionName2);
                        }
                        isSetTarget = false;
                    }
                    else if ((isFront && isOut) || (!isFront && !isOut))
                    {
                        if (target != null && !string.IsNullOrEmpty(fuctionName))
                        {
                            target.SendMessage(fuctionName);
                        }
                    }
                }
                break;
        }
    }

    private bool DirectMove()
    {
        // Each step moves the object by distance times this factor, so it moves 3 units per
        // second. At 300 units away with deltaTime 0.02, the factor is 0.0002, a move of 0.06.
        // Lerp clamps the factor to 1, so the last short step, or a zero distance, lands exactly
        // on the target.
        float speedtime = 3f / Vector3.Distance(transform.position, m_TargetVec) * Time.deltaTime;
        transform.position = Vector3.Lerp(transform.position, m_TargetVec, speedtime);
        if (transform.position == m_TargetVec)
            return true;
        else
            return false;
    }

    private void ReDecaulatePos()
    {
        // Example: position (0,100,0), center (0,0,0) and bottom (0,-500,0) give a target of
        // (0,-400,0). m_OldVec keeps the first start point, so every move back returns there.
        m_TargetVec = transform.position + (m_BottumPos.transform.position - m_MyCenterPos.transform.position);
        if (m_OldVec == Vector3.zero)
            m_OldVec = transform.position;
    }
}
