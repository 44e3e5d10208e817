// Stand-in for NGUI: UICamera (event delivery; the host's Click/Press stand for touches).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> mList = new List<UICamera>();

	public static GameObject hoveredObject;

	void OnEnable()
	{
		if (!mList.Contains(this)) mList.Add(this);
	}

	void OnDisable()
	{
		mList.Remove(this);
	}

	internal static Camera FindCameraForLayer(int layer)
	{
		foreach (UICamera uc in mList)
		{
			if (uc == null || !uc.enabled || !uc.gameObject.activeInHierarchy) continue;
			// A camera is matched by its own object's layer; NGUI instead checks whether the
			// camera's culling mask includes the layer.
			if (uc.gameObject.layer != layer) continue;
			Camera cam = uc.GetComponent<Camera>();
			if (cam != null) return cam;
		}
		return null;
	}

	// NGUI only reaches active objects with an enabled collider (a disabled UIButton disables its collider).
	static bool Reachable(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return false;
		BoxCollider col = go.GetComponent<BoxCollider>();
		return col == null || col.enabled;
	}

	public static void Click(GameObject go)
	{
		if (!Reachable(go)) return;
		hoveredObject = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		hoveredObject = null;
	}

	public static void Press(GameObject go, bool pressed)
	{
		if (!Reachable(go)) return;
		if (pressed) hoveredObject = go;
		go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
		if (!pressed && hoveredObject == go) hoveredObject = null;
	}
}
