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
		MULTI,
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
			case mainBtn.MULTI:
				// Online play is 301 against the peer of a quick match; the wait popup stays up until
				// the room connects, and signed-out players are asked to sign in first.
				if (!PlayerInfo.Instance.isSignin)
				{
					UIScreenController.Instance.pushPopup("SelectPopup_SignInReq");
					break;
				}
				Game.Instance.gameMode = Game.GameMode.MULTI;
				Game.Instance.gameType = Game.GameType.ZERO_ONE_3;
				Game.Instance.gameLevel = Game.GameLevel.EASY;
				UIScreenController.Instance.pushPopup("WaitPopup");
				SocialManager.Instance.StartQuickGame();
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
