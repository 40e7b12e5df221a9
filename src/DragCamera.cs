using UnityEngine;

/// <summary>
/// The battle camera: it pans only in y, between the player's base (minY) and the enemy's (maxY).
/// The player drags it while m_isMove is set; MoveShow is the sweep that opens each battle.
/// </summary>
public class DragCamera : MonoBehaviour {
	public bool m_isMove;//是否可以拖动
	public float minY = 10f;//我方基地
	public float maxY = 70f;//敌方基地
	public float showSpeed = 40f;//开场镜头移动速度
	public float showWaitTime = 1f;//开场镜头在敌方基地停留的时间

	private GameObject currBg;
	private bool isDrag;
	private Vector3 lastPos;
	/// <summary>
	/// 0 no sweep, 1 holding on the enemy base, 2 moving down to the player's base.
	/// </summary>
	private int showState = 0;
	private float waitTime;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Keeps the level's background; the one of the previous battle is destroyed.
	/// </summary>
	public void InitBg(GameObject bg)
	{
		if (currBg != null && currBg != bg)
		{
			Destroy(currBg);
		}
		currBg = bg;
	}

	/// <summary>
	/// Called after every move of the camera: keeps it between the two bases.
	/// </summary>
	public void PosMove()
	{
		Vector3 pos = transform.position;
		pos.y = Mathf.Clamp(pos.y, minY, maxY);
		transform.position = pos;
	}

	public void Clear()
	{
		showState = 0;
		waitTime = 0;
		isDrag = false;
	}

	/// <summary>
	/// 开场镜头: shows the enemy base, sweeps down to the player's and then starts the battle.
	/// </summary>
	public void MoveShow()
	{
		m_isMove = false;
		isDrag = false;
		transform.position = new Vector3(transform.position.x, maxY, transform.position.z);
		PosMove();
		waitTime = 0;
		showState = 1;
	}

	// Update is called once per frame
	void Update () {
		switch (showState)
		{
			case 1:
				waitTime += Time.deltaTime;
				if (waitTime > showWaitTime)
				{
					showState = 2;
				}
				break;
			case 2:
				Vector3 target = new Vector3(transform.position.x, minY, transform.position.z);
				transform.position = Vector3.MoveTowards(transform.position, target, showSpeed * Time.deltaTime);
				PosMove();
				if (transform.position == target)
				{
					showState = 0;
					m_isMove = true;
					WholeControl.Instance.GameStart();
				}
				break;
			default:
				DragMove();
				break;
		}
	}

	/// <summary>
	/// The ground follows the finger: dragging down shows what lies further up.
	/// </summary>
	private void DragMove()
	{
		if (!m_isMove)
		{
			isDrag = false;
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			isDrag = true;
			lastPos = camera.ScreenToWorldPoint(Input.mousePosition);
		}
		else if (isDrag && Input.GetMouseButton(0))
		{
			Vector3 currPos = camera.ScreenToWorldPoint(Input.mousePosition);
			transform.position -= new Vector3(0, currPos.y - lastPos.y, 0);
			PosMove();
			lastPos = camera.ScreenToWorldPoint(Input.mousePosition);
		}
		else
		{
			isDrag = false;
		}
	}
}
