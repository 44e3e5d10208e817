using UnityEngine;

/// <summary>
/// Move-camera popup buttons: holding one sends Press with its direction to the popup, letting go
/// sends Release.
/// </summary>
public class MoveCamButton : MonoBehaviour
{
	private enum moveCamBtn
	{
		NONE,
		UP,
		RIGHT,
		DOWN,
		LEFT,
		DRAG,
	}

	[SerializeField]
	private moveCamBtn _btnType;

	[SerializeField]
	private GameObject _target;

	void OnPress(bool isPressed)
	{
		if (_target == null)
		{
			return;
		}

		_target.SendMessage(isPressed ? "Press" : "Release", _btnType.ToString(), SendMessageOptions.DontRequireReceiver);
	}
}
