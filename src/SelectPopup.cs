/*
 * One confirmation popup class shared by several dialogs; the inspector-set _popupType decides the
 * label text on enable and what the Yes, No, Ok and More buttons do. Leaving a game, restarting
 * and quitting swap the banner ad for the middle ad while open and swap back when answered. REVIEW
 * and INVITE close by deactivating their own GameObject, and REVIEW skips the base close event.
 * The back key behaves like No.
 */
using UnityEngine;

public class SelectPopup : UIPopup
{

	/// <summary>
	/// Explicit values start at 0 in this order: GOTO_MAIN 0, RESTART 1, QUIT_APP 2, REVIEW 3,
	/// INVITE 4, SIGNIN_REQUIRE 5.
	/// </summary>
	public enum POPUP_TYPE : int
	{
		GOTO_MAIN = 0,
		RESTART,
		QUIT_APP,
		REVIEW,
		INVITE,
		SIGNIN_REQUIRE
	};

	[SerializeField]
	private POPUP_TYPE _popupType;
	[SerializeField]
	private UILabel _label;

	void OnEnable ()
	{
		switch (_popupType) {
		case POPUP_TYPE.GOTO_MAIN:
			_label.text = Strings.Get (StringID.QUIT_GAME);
				AdmobManager.Instance.hideBanner ();
				AdmobManager.Instance.showMiddle ();
			break;
		case POPUP_TYPE.RESTART:
			_label.text = Strings.Get (StringID.RESTART);
				AdmobManager.Instance.hideBanner ();
				AdmobManager.Instance.showMiddle ();
			break;
		case POPUP_TYPE.QUIT_APP:
			_label.text = Strings.Get (StringID.QUIT_APPLICATION);
				AdmobManager.Instance.hideBanner ();
				AdmobManager.Instance.showMiddle ();
			break;
		case POPUP_TYPE.REVIEW:
			// Setting isReview here, on display rather than on an answer, stops MainUI from
			// prompting again.
			PlayerInfo.Instance.isReview = true;
			_label.text = Strings.Get (StringID.REVIEW_RECOMMAND);
			break;
		case POPUP_TYPE.INVITE:
			_label.text = Strings.Get (StringID.INVITED_FRIEND);
			break;
		case POPUP_TYPE.SIGNIN_REQUIRE:
			_label.text = Strings.Get (StringID.REQUIRED_GAMECENTER);
			break;
		default:
			_label.text = "Load Fail";
			break;
		}
	}

	void OnDisable ()
	{
		// Calling UIPopup.OnDisable raises popupClosedEvent, so closing a REVIEW popup sends no
		// close notification.
		if (_popupType != POPUP_TYPE.REVIEW) {
			base.OnDisable ();
		}

		switch (_popupType) {
		case POPUP_TYPE.QUIT_APP:
			break;
		case POPUP_TYPE.REVIEW:
			break;
		}
	}

	void btnYes ()
	{
		switch (_popupType) {
		case POPUP_TYPE.GOTO_MAIN:
			if (Game.Instance.gameMode == Game.GameMode.STAGE)
				Game.Instance.setCameraOffset (Vector3.zero);

			// Set before teardown so IngameUI's pause and back-key handlers do nothing during the
			// switch; timeScale is forced back to 1 in case a pause changed it.
			Game.Instance.dontShowPause = true;
			Time.timeScale = 1.0f;
			Game.Instance.setComputer (false);
			Game.Instance.removeDart ();
			Game.Instance.resetGame ();
			Game.Instance.disableTargetEffect ();
			Game.Instance.setBoardAction (1, 0, 0);
			UIScreenController.Instance.closeAllPopup ();
			UIScreenController.Instance.pushScreen ("MainUI", true);
				AdmobManager.Instance.hideMiddle ();
				AdmobManager.Instance.showBanner ();
			break;
		case POPUP_TYPE.RESTART:
			UIScreenController.Instance.closeAllPopup ();
			Time.timeScale = 1.0f;
			Game.Instance.disableTargetEffect ();
			Game.Instance.setBoardAction (1, 0, 0);
			Game.Instance.restartGame ();
			// Every mode except SINGLE also refreshes the current screen after restartGame.
			if (Game.Instance.gameMode != Game.GameMode.SINGLE)
				UIScreenController.Instance.refreshScreen (false);
				AdmobManager.Instance.hideMiddle ();
				AdmobManager.Instance.showBanner ();
			break;
		case POPUP_TYPE.QUIT_APP:
			Application.Quit ();
			break;
		case POPUP_TYPE.REVIEW:
			// Opens an external page through Plugins, then hides only this popup without going
			// through UIScreenController.
			Plugins.MoregamesGame ("com.velrovo.dart");
			gameObject.SetActive (false);
				AdmobManager.Instance.hideMiddle ();
				AdmobManager.Instance.showBanner ();
			break;
		case POPUP_TYPE.INVITE:
			gameObject.SetActive (false);
			break;
		}
	}

	void btnNo ()
	{
		switch (_popupType) {
		case POPUP_TYPE.GOTO_MAIN:
		case POPUP_TYPE.RESTART:
		case POPUP_TYPE.QUIT_APP:
		default:
				// GOTO_MAIN, RESTART, QUIT_APP and any other type restore the banner and then
				// close through UIScreenController below; REVIEW and INVITE only deactivate and
				// return early.
				AdmobManager.Instance.hideMiddle ();
				AdmobManager.Instance.showBanner ();
			break;
		case POPUP_TYPE.REVIEW:
			gameObject.SetActive (false);
			return;
		case POPUP_TYPE.INVITE:
			gameObject.SetActive (false);
			return;
		}
		UIScreenController.Instance.closePopup (popupName);
	}

	void btnOk ()
	{
		AdmobManager.Instance.hideMiddle ();
		AdmobManager.Instance.showBanner ();
		UIScreenController.Instance.closePopup (popupName);
	}

	void btnMore ()
	{
		// Opens MoreSceneUI and closes this popup only when MoreManager allows it; otherwise it
		// falls back to Plugins.DevPage.
		if (MoreManager.Instance.isMoreViewOk ()) {
			UIScreenController.Instance.pushScreen ("MoreSceneUI");
			UIScreenController.Instance.closePopup (popupName);
			if (_popupType == POPUP_TYPE.REVIEW)
				gameObject.SetActive (false);
		} else {
			Plugins.DevPage ();
		}
	}

	public override void backKey ()
	{
		btnNo ();
	}
}
