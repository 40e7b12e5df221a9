// Stand-in for NGUI 2.x input controls: UIButton, UIButtonMessage, UIButtonActivate, UIEventListener,
// UICheckbox, UISlider, UIScrollBar, UIGrid. They react to the touch messages NGUI's UICamera sends (OnPress(bool),
// OnClick; the host sends them here) and notify the game by SendMessage or a delegate, as NGUI does.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A button. isEnabled is its collider's enabled flag: a disabled button cannot be touched.</summary>
public class UIButton : MonoBehaviour
{
	/// <summary>False without a collider, as in NGUI; setting it needs one.</summary>
	public bool isEnabled
	{
		get { Collider col = collider; return col != null && col.enabled; }
		set
		{
			Collider col = collider;
			if (col == null) return;
			col.enabled = value;
		}
	}
}

/// <summary>Sends target.SendMessage(functionName, gameObject) on a click (target null: this object).
/// Prefab fields: target, functionName.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick() { if (enabled) Send(); }

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>A click shows (state true) or hides (state false) target. Prefab fields: target, state.</summary>
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick() { NGUITools.SetActive(target, state); }
}

/// <summary>Turns the clicks an object receives into calls of onClick; the game sets the delegate in
/// code. parameter is free for the game's use.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public object parameter;
	public VoidDelegate onClick;

	void OnClick() { if (onClick != null) onClick(gameObject); }

	/// <summary>The object's listener, added if it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

/// <summary>A checkbox, toggled by OnClick. A change of isChecked sends
/// eventReceiver.SendMessage(functionName, new object[] { gameObject, isChecked }) (this game's
/// variant of NGUI's bool notification). Before Start, isChecked only sets startsChecked; Start sends
/// the notification for the starting state. Radio groups: checkboxes sharing radioButtonRoot uncheck
/// each other, and a radio checkbox can only be unchecked by code or clicks when optionCanBeNone is
/// true. Prefab fields: eventReceiver (null: this object), functionName, startsChecked,
/// radioButtonRoot, optionCanBeNone.</summary>
public class UICheckbox : MonoBehaviour
{

	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public bool optionCanBeNone = false;

	bool mChecked = true;
	bool mStarted = false;

	public bool isChecked
	{
		get { return mStarted ? mChecked : startsChecked; }
		set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value); }
	}

	void Start()
	{
		if (eventReceiver == null) eventReceiver = gameObject;
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }

	void Set(bool state)
	{
		if (!mStarted)
		{
			mChecked = state;
			startsChecked = state;
			return;
		}
		if (mChecked == state) return;
		if (radioButtonRoot != null && state)
		{
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
		}
		mChecked = state;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, new object[] { gameObject, mChecked }, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>A horizontal slider holding a value 0..1 (values below 0.001 become 0). A change sends
/// eventReceiver.SendMessage(functionName, sliderValue); Start sends the current value once. The
/// foreground shows the value: a Filled UISprite gets it as fillAmount, anything else is scaled along
/// x. Prefab fields: sliderValue (stored in rawValue), eventReceiver, functionName, foreground.</summary>
public class UISlider : MonoBehaviour
{
	public Transform foreground;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	[SerializeField] float rawValue = 1f;
	[SerializeField] Vector2 mSize = Vector2.zero;

	public float sliderValue
	{
		get { return rawValue; }
		set { Set(value, false); }
	}

	void Start() { Set(rawValue, true); }

	void Set(float input, bool force)
	{
		float val = Mathf.Clamp01(input);
		if (val < 0.001f) val = 0f;
		float prev = sliderValue;
		rawValue = val;
		float next = sliderValue;
		if (gameObject == null || gameObject.isAsset) return;
		if (!force && prev == next) return;

		if (foreground != null)
		{
			if (mSize == Vector2.zero) mSize = new Vector2(foreground.localScale.x, foreground.localScale.y);
			UISprite fs = foreground.GetComponent<UISprite>();
			if (fs != null && fs.type == UISprite.Type.Filled) fs.fillAmount = next;
			else
			{
				Vector3 s = foreground.localScale;
				s.x = mSize.x * next;
				foreground.localScale = s;
			}
		}
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, next, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>A scroll bar: scrollValue is clamped to 0..1. Prefab field: scrollValue (stored in
/// mScroll).</summary>
public class UIScrollBar : MonoBehaviour
{
	[SerializeField] float mScroll = 0f;

	public float scrollValue
	{
		get { return mScroll; }
		set { mScroll = Mathf.Clamp01(value); }
	}
}

/// <summary>Lays its active children out in cells: in order at (cellWidth * x, -cellHeight * y),
/// maxPerLine to a line (0: one line). Start lays out once; setting repositionNow lays out on the
/// next Update. Prefab fields: arrangement, maxPerLine, cellWidth, cellHeight, repositionNow.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;
	bool mStarted = false;

	void Start()
	{
		mStarted = true;
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t != null && t.gameObject.activeSelf) list.Add(t);
		}
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
