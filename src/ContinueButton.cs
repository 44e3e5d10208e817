using UnityEngine;

/// <summary>
/// Continue popup button: BUY shows the popup's purchase spinner and asks the store for a
/// continue; the store answers through Game.isContinue or Game.isInappCancel.
/// </summary>
public class ContinueButton : MonoBehaviour
{
	private enum continueBtn
	{
		NONE,
		BUY,
	}

	[SerializeField]
	GameObject target;

	[SerializeField]
	private continueBtn _btnType;

	void OnClick()
	{
		switch (_btnType)
		{
			case continueBtn.BUY:
				target.GetComponent<ContinuePopup>().showWaitProgress();
				SocialManager.Instance.inappBuy();
				break;
		}
	}
}
