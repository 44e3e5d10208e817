/*
 * Shows a cross-promotion image that was saved to persistent storage earlier, and hides the banner
 * ad while it is open. If no image can be shown, the popup closes itself at the end of the frame.
 * checkPopUpProcess reads the current entry index and the entry count from CrossManager. It moves
 * the index past every entry it tries and switches cross off once the index reaches the count.
 * clickPopup opens the entry just shown, at index minus one, then reuses backKey to show the next
 * entry or close.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using LitJson;
using System;

public class CrossPopup : UIPopup {

	public UITexture _sprite;

	public UITexture _close;

	public GameObject _crossBtn;

	public GameObject _closeBtn;


	//------------------------------------------------------------

	void OnEnable () {
		AdmobManager.Instance.hideBanner ();
		if (!checkPopUpProcess ()) {
			// closePopup runs from the coroutine after WaitForEndOfFrame rather than directly
			// inside OnEnable.
			StartCoroutine (closeCrossPopup ());
		}		
	}


	void OnDisable() {
		AdmobManager.Instance.showBanner ();
	}

	//===============================================
	// private
	//===============================================

	bool checkPopUpProcess() {
		
		if (CrossManager.Instance.getCrossOn ()) {
			int crossCnt = CrossManager.Instance.getCrossCnt ();
			int crossIndex = CrossManager.Instance.getCrossIndex ();

			string link = CrossManager.Instance.getCrossUrl (crossIndex);
			string app = CrossManager.Instance.getCrossPackage (crossIndex);

			// imageName keeps its leading slash: a link ending in "/promo.png" gives "/promo.png",
			// so the Format below needs no separator.
			string imageName = link.Substring(link.LastIndexOf("/"));
			bool imgDownload = false;
			string path = string.Format ("{0}{1}", Application.persistentDataPath, imageName);

			// An image that is missing or does not decode is skipped alike.
			if (File.Exists (path)) {
				imgDownload = setTexture (path);
			}

			if( imgDownload ){
				Vector3 sprite_scale = _sprite.transform.localScale;
				Vector3 close_scale = _close.transform.localScale;

				// Half the sprite scale minus half the close scale puts the button at the sprite's
				// corner. For example, a 600x800 sprite with a 60x60 button gives (270, 370).
				Vector3 closePos = sprite_scale * 0.50f - close_scale * 0.50f;
				closePos.z = -5.0f;
				_closeBtn.transform.localPosition = closePos;

				// Colliders are added only after an image is shown, so neither button takes clicks
				// before that.
				NGUITools.AddWidgetCollider (_crossBtn);
				NGUITools.AddWidgetCollider (_closeBtn);
			
			}else {
				// An entry whose image is not shown is skipped and the next one tried; recursion
				// ends once the index reaches crossCnt and cross is switched off.
				crossIndex++;
				CrossManager.Instance.setCrossIndex (crossIndex);

				if (crossIndex >= crossCnt) {
					CrossManager.Instance.setCrossOn (false);
				}

				return checkPopUpProcess ();
			}

			// The index also advances past a shown entry, so the next call moves on; clickPopup
			// depends on this by subtracting one.
			crossIndex++;
			CrossManager.Instance.setCrossIndex (crossIndex);

			if (crossIndex >= crossCnt) {
				CrossManager.Instance.setCrossOn (false);
			}

			return true;
		
		} 

		return false;

	}



	/// <summary>
	/// Returns true only when the file exists, is non-empty and decodes. Unless isCrossPush is set,
	/// the pixel-perfect scale is multiplied by the smaller of the width and height ratios to
	/// scaledResolution. For example, a 600x800 image on 720x1280 gives 1.2 and 1.6, so it becomes
	/// 720x960.
	/// </summary>
	bool setTexture (string path) {
		Texture2D tex = null;

		if (File.Exists (path) == true) {
			var data = File.ReadAllBytes (path);
			if (data.Length > 0) {
				tex = new Texture2D (2, 2);

				if (!tex.LoadImage (data)) {
					return false;
				}

				tex.filterMode = FilterMode.Bilinear;

				_sprite.mainTexture = tex;
				_sprite.MakePixelPerfect ();

				if (!CrossManager.Instance.isCrossPush) {
					float scaleFactor = UISafeareaWithNGUI.scaledResolution.x / _sprite.transform.localScale.x;
					float scaleFactor2 = UISafeareaWithNGUI.scaledResolution.y / _sprite.transform.localScale.y;

					float scaleFactor3 = (scaleFactor < scaleFactor2) ? scaleFactor:scaleFactor2;

					Vector3 scale = _sprite.transform.localScale;
					scale.x *= scaleFactor3;
					scale.y *= scaleFactor3;

					_sprite.transform.localScale = scale;
				}
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	//===============================================
	// public
	//===============================================

	public override void backKey() {
		// Shows the next entry if one remains; otherwise the popup closes.
		if (!checkPopUpProcess ()) {
			UIScreenController.Instance.closePopup (popupName);
		}
	}

	//===============================================

	public void clickPopup() {
		int crossIndex = CrossManager.Instance.getCrossIndex() - 1;
		string app = CrossManager.Instance.getCrossPackage (crossIndex);

		Plugins.MoregamesGame (app);

		backKey ();
	}

	//===============================================

	IEnumerator closeCrossPopup() {
		yield return new WaitForEndOfFrame ();
		UIScreenController.Instance.closePopup (popupName);
	}
}
