/*
 * Reports the mode-select screen name for SINGLE or DUAL (no name for other modes) and returns to
 * MainUI on the back key.
 */
using UnityEngine;

public class ModeSelectUI : UIScreen {

	void OnEnable ()
	{
		switch(Game.Instance.gameMode)
		{
		case Game.GameMode.SINGLE:
			SocialManager.Instance.sendScreenName("SCREEN_CLASSIC_MODE_SELECT");
			break;
		case Game.GameMode.DUAL:
			SocialManager.Instance.sendScreenName("SCREEN_DUAL_MODE_SELECT");
			break;
		}
	}
	
	public override void backKey ()
	{
		UIScreenController.Instance.pushScreen ("MainUI", false);
	}
}
