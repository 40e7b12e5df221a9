// Stand-in for NGUI 2.x UICamera: the component that turns touches into OnPress/OnClick messages.
// The host finds what was touched and calls the static helpers here, which send the messages the
// way UICamera does.
using System;
using UnityEngine;

/// <summary>Touch delivery for the host:
/// - Tap(go): OnPress(true), OnPress(false), OnClick to go, as a finger down and up on it does;
/// - Press(go, bool) / Click(go): one of those messages;
/// - IsTouchable(go): what UICamera's ray could hit (active, with an enabled collider).
/// Messages are sent with DontRequireReceiver, to go and to genericEventHandler if set. The helpers
/// deliver nothing and return false when the object is not touchable; Notify sends regardless.
/// Raw input (Input.mousePosition, mouse buttons) stays the host's to set.</summary>
public class UICamera : MonoBehaviour
{
	public bool useMouse = true;
	public bool useTouch = true;
	public bool useKeyboard = true;
	public bool useController = true;
	public int eventReceiverMask = -1;
	public float mouseClickThreshold = 10f;
	public float touchClickThreshold = 40f;

	/// <summary>Receives a copy of every message (NGUI's genericEventHandler).</summary>
	public static GameObject genericEventHandler;
	public static Vector2 lastTouchPosition = Vector2.zero;
	/// <summary>The object being pressed, between Press(go, true) and Press(go, false).</summary>
	public static GameObject pressedObject;
	public static GameObject lastHit;
	public static Camera currentCamera;

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		if (genericEventHandler != null && genericEventHandler != go)
			genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	public static bool IsTouchable(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		foreach (Collider c in go.GetComponents<Collider>()) if (c.enabled) return true;
		return false;
	}

	public static bool Press(GameObject go, bool pressed)
	{
		if (!IsTouchable(go)) return false;
		lastHit = go;
		pressedObject = pressed ? go : null;
		Notify(go, "OnPress", pressed);
		return true;
	}

	public static bool Click(GameObject go)
	{
		if (!IsTouchable(go)) return false;
		lastHit = go;
		Notify(go, "OnClick", null);
		return true;
	}

	/// <summary>A finger down and up on go: OnPress(true), OnPress(false), OnClick. Only the first
	/// needs go touchable: like UICamera, the release and the click go to the object that was pressed
	/// (an object the press made inactive receives nothing, as SendMessage skips it).</summary>
	public static bool Tap(GameObject go)
	{
		if (!Press(go, true)) return false;
		pressedObject = null;
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		return true;
	}

	/// <summary>Tap at a screen point (kept in lastTouchPosition).</summary>
	public static bool Tap(GameObject go, Vector2 screenPos)
	{
		lastTouchPosition = screenPos;
		return Tap(go);
	}
}
