/*
 * Settings popup that refreshes itself on enable. It shows the sound on/off sprite and the app
 * version, hides each reward marker whose threshold rewardCount has reached, and shows the GDPR
 * button only when GdprManager enables it. Closing calls the base OnDisable, which raises the
 * popup-closed event, and the back key closes through UIScreenController.
 */
using UnityEngine;

public class SettingPopup : UIPopup {

	public UISprite _soundSprite;
	public GameObject _android_ios;
	public GameObject _tizen;

	public UILabel _version;

	public UISprite _reward_1;
	public UISprite _reward_2;
	public UISprite _reward_3;

	[SerializeField] private GameObject _gdprBtn;

	void OnEnable ()
	{
		changeSound ();

		_version.text = Application.version;

		_android_ios.SetActive(true);
		_tizen.SetActive(false);

		int rewardCount = PlayerInfo.Instance.rewardCount;

		// Each reward marker hides once its DART_REWARD_ threshold (3, 100, 200) is reached.
		if (rewardCount >= GameInfo.DART_REWARD_1) _reward_1.enabled = false;
		if (rewardCount >= GameInfo.DART_REWARD_2) _reward_2.enabled = false;
		if (rewardCount >= GameInfo.DART_REWARD_3) _reward_3.enabled = false;
	
		// The GDPR option button's visibility follows GdprManager on every open.
		_gdprBtn.SetActive (GdprManager.Instance.isGDPROptionBtnOn);
	}

	void OnDisable ()
	{
		base.OnDisable ();
	}

	void changeSound ()
	{
		if (PlayerInfo.Instance.isSound) {
			_soundSprite.spriteName = "ButtonSoundOn";
			// MakePixelPerfect resizes the sprite to the native size of the newly assigned sprite,
			// since the on and off images may differ.
			_soundSprite.MakePixelPerfect ();
		} else {
			_soundSprite.spriteName = "ButtonSoundOff";
			_soundSprite.MakePixelPerfect ();
		}

	}

	public override void backKey ()
	{	
		UIScreenController.Instance.closePopup (popupName);
	}

}
