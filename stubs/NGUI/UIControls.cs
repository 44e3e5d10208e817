// Stand-in for NGUI: controls (UISlider, UIButton, UIButtonMessage).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UIButton : MonoBehaviour
{
	bool mIsEnabled = true;

	// Follows the BoxCollider on this object where there is one, as NGUI's button does.
	public bool isEnabled
	{
		get
		{
			BoxCollider col = GetComponent<BoxCollider>();
			return col != null ? col.enabled : mIsEnabled;
		}
		set
		{
			mIsEnabled = value;
			BoxCollider col = GetComponent<BoxCollider>();
			if (col != null) col.enabled = value;
		}
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject go = target != null ? target : gameObject;
		go.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}
