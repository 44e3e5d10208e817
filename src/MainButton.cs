using UnityEngine;

/// <summary>
/// Main menu buttons: the serialized button type picks the mode to start or the page to open when
/// NGUI sends OnClick.
/// </summary>
public class MainButton : MonoBehaviour
{
	private enum mainBtn
	{
		NONE,
		CLASSIC,
		DUAL,
		STAGE,
		SETTING,
		SIGNIN,
		YOUTUBE,
		FACEBOOK,
		QUIT,
	}

	[SerializeField]
	private mainBtn _btnType;

	void OnClick()
	{
		switch (_btnType)
		{
			case mainBtn.CLASSIC:
				Game.Instance.gameMode = Game.GameMode.SINGLE;
				UIScreenController.Instance.pushScreen("ModeSelectUI");
				break;
			case mainBtn.DUAL:
				// Two players on one phone: any level but practice keeps the second player's turn.
				Game.Instance.gameMode = Game.GameMode.DUAL;
				Game.Instance.gameLevel = Game.GameLevel.EASY;
				UIScreenController.Instance.pushScreen("ModeSelectUI");
				break;
			case mainBtn.STAGE:
				Game.Instance.gameMode = Game.GameMode.STAGE;
				UIScreenController.Instance.pushScreen("StageSelect");
				break;
			case mainBtn.SETTING:
				UIScreenController.Instance.pushPopup("SettingPopup");
				break;
			case mainBtn.SIGNIN:
				UIScreenController.Instance.pushPopup("GPlusPopup");
				break;
			case mainBtn.YOUTUBE:
				Plugins.youtubePage();
				break;
			case mainBtn.FACEBOOK:
				Application.OpenURL(GameInfo.FACEBOOK_URL);
				break;
			case mainBtn.QUIT:
				UIScreenController.Instance.pushPopup("SelectPopup_QuitApp");
				break;
		}
	}
}
