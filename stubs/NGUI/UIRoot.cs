// Stand-in for NGUI: layout roots (UIRoot, UIStretch, UIPanel).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 1280;

	/// <summary>
	/// Fixed to the manual height; NGUI picks by scaling style.
	/// </summary>
	public int activeHeight { get { return manualHeight; } }

	public static float GetPixelSizeAdjustment(GameObject go)
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			UIRoot root = t.GetComponent<UIRoot>();
			if (root != null)
				return Screen.height > 0 ? (float)root.activeHeight / Screen.height : 1f;
		}
		return 1f;
	}
}

public class UIStretch : MonoBehaviour
{
	public Vector2 relativeSize = Vector2.one;
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange { get; set; }
}
