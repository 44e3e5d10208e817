/*
 * Main menu screen. Each time it is enabled it resets game state to NONE and clears dontShowPause,
 * starts the BGM, reports the screen name and switches ads from the middle slot to the banner. It
 * lays out the Android/iOS variant of the centre and bottom groups and alternates which of two
 * link buttons is shown. It may also push the review or cross popup. The back key asks whether to
 * quit the app.
 */
using UnityEngine;

public class MainUI : UIScreen
{
	[SerializeField] private UISprite _titleAndroid;
	[SerializeField] private UISprite _titleIOS;
	[SerializeField] private Transform _reviewPosition;
	[SerializeField] private GameObject _center_android_ios;
	[SerializeField] private GameObject _centerTizen;
	[SerializeField] private GameObject _bottomAndroid;
	[SerializeField] private GameObject _bottomiOS;
	[SerializeField] private GameObject _bottomTizen;

	[SerializeField] private GameObject _gameQuitBtn;

	[SerializeField] private GameObject _youtube_android;
	[SerializeField] private GameObject _facebook_android;
	[SerializeField] private GameObject _youtube_ios;
	[SerializeField] private GameObject _facebook_ios;

	/// <summary>
	/// Flips on every enable, so the two buttons alternate across visits: the first visit shows
	/// _youtube_android, the next shows _facebook_android.
	/// </summary>
	private bool isYoutubeBtn = true;

	void Start ()
	{
		Input.ResetInputAxes ();

		SocialManager.Instance.GameStartWithCache ();
	}

	void OnEnable ()
	{
		_titleAndroid.enabled = true;
		_titleIOS.enabled = false;
		Game.Instance.gameState = Game.GameState.NONE;

		SoundManager.Instance.playBGM ();
		SocialManager.Instance.sendScreenName ("MAINMENU");

		AdmobManager.Instance.hideMiddle ();
		AdmobManager.Instance.showBanner ();

		// Shows the review prompt once enough adPoint has built up in IngameUI, until
		// SelectPopup's REVIEW type sets isReview.
		if (!PlayerInfo.Instance.isReview && Game.Instance.adPoint >= GameInfo.AD_POINT)
			UIScreenController.Instance.showReview ();
		
		Game.Instance.dontShowPause = false;
		_center_android_ios.SetActive (true);
		_centerTizen.SetActive (false);
		_bottomAndroid.SetActive (true);
		_bottomiOS.SetActive (false);
		_bottomTizen.SetActive (false);
		_gameQuitBtn.SetActive (true);
		if (isYoutubeBtn) {
			_youtube_android.SetActive (true);
			_facebook_android.SetActive (false);
		} else {
			_youtube_android.SetActive (false);
			_facebook_android.SetActive (true);
		}
			isYoutubeBtn = !isYoutubeBtn;

		PlayerInfo.Instance.dartTypeEnemy = PlayerInfo.DartType.NORMAL;
		// The cross popup can appear only while isCrossPopup is false; the flag is set right
		// after, so later enables skip it.
		if (!PlayerInfo.Instance.isCrossPopup && CrossManager.Instance.getCrossOn ()) {
			UIScreenController.Instance.pushPopup ("CrossPopup");
		}
		PlayerInfo.Instance.isCrossPopup = true;
	}

	void OnDisable ()
	{
	}

	public override void backKey ()
	{
		UIScreenController.Instance.pushPopup ("SelectPopup_QuitApp");
	}
}
