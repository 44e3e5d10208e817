/*
 * Level-selection screen that reports its analytics screen name when enabled and returns to
 * ModeSelectUI on the back key.
 */
using UnityEngine;

public class LevelSelectUI : UIScreen {

	public override void backKey ()
	{
		UIScreenController.Instance.pushScreen ("ModeSelectUI", false);
	}

	void OnEnable ()
	{
		SocialManager.Instance.sendScreenName ("SCREEN_CLASSIC_LEVEL_SELECT");
	}

	void OnDisable ()
	{
	}
}
