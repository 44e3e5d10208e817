/*
 * Freezes the game with Time.timeScale 0 while open, swaps the banner ad for the middle ad and
 * shows a sound button sprite matching PlayerInfo.isSound. backKey restores timeScale 1, closes
 * the popup, plays a sound and swaps the ads back.
 */
using UnityEngine;

public class PausePopup : UIPopup {

	#region public

	[SerializeField]
	private UISprite _soundButton;

	public override void backKey ()
	{
		// Time scale is restored before closing, so play resumes when the popup goes away.
		Time.timeScale = 1.0f;
		UIScreenController.Instance.closePopup ("PausePopup");
		SoundManager.Instance.playSound (SoundID.NO);
		
		AdmobManager.Instance.hideMiddle();
		AdmobManager.Instance.showBanner();
	}
	
	#endregion

	void OnEnable(){
		Time.timeScale = 0.0f;
		refreshSoundBtn ();
		
		AdmobManager.Instance.hideBanner();
		AdmobManager.Instance.showMiddle();
	}
	
	private void refreshSoundBtn() {
		if (PlayerInfo.Instance.isSound) {
			_soundButton.spriteName = "ButtonSoundOn";
		} else {
			_soundButton.spriteName = "ButtonSoundOff";		
		}
	}
}
