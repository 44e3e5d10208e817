using UnityEngine;

/// <summary>
/// In-game buttons: pause and the camera move popup.
/// </summary>
public class IngameButton : MonoBehaviour
{
	private enum ingameBtn
	{
		NONE,
		PAUSE,
		CAMERA,
	}

	[SerializeField]
	private ingameBtn _btnType;

	void OnClick()
	{
		switch (_btnType)
		{
			case ingameBtn.PAUSE:
				UIScreenController.Instance.pushPopup("PausePopup");
				break;
			case ingameBtn.CAMERA:
				UIScreenController.Instance.pushPopup("MoveCamPopup");
				break;
		}
	}
}
