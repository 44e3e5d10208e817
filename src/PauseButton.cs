 /*
  * Handles clicks on pause popup buttons according to _btnType. BACK and CONTINUE restore
  * Time.timeScale to 1, close PausePopup and swap the middle ad for the banner, and BACK also
  * plays a sound. SOUND toggles the sound flag and asks the target to refresh its button. MENU and
  * NEWGAME push selection popups.
  */
 using UnityEngine;
 
 public class PauseButton : MonoBehaviour 
 {
 	private enum pauseBtn
 	{
 		NONE,
 		BACK,
 		SOUND,
 		MENU,
 		NEWGAME,
 	    CONTINUE
 	}
 	
 	[SerializeField]
 	GameObject target;
 	
 	[SerializeField]
 	private pauseBtn _btnType;
 
 	void OnClick()
 	{
 	    switch (_btnType)
 	    {
 	        case pauseBtn.BACK:
                Time.timeScale = 1.0f;
                UIScreenController.Instance.closePopup("PausePopup");
                SoundManager.Instance.playSound(SoundID.NO);
                AdmobManager.Instance.hideMiddle();
                AdmobManager.Instance.showBanner();
                break;
            case pauseBtn.SOUND:
                if (PlayerInfo.Instance.isSound == true)
                {
                    PlayerInfo.Instance.isSound = false;
                }
                else
                {
                    PlayerInfo.Instance.isSound = true;
                }

                if (target != null)
                {
                    // DontRequireReceiver lets the target lack refreshSoundBtn without an error.
                    target.SendMessage("refreshSoundBtn", null, SendMessageOptions.DontRequireReceiver);
                }
                break;
            case pauseBtn.MENU:
                UIScreenController.Instance.pushPopup("SelectPopup_Main");
                break;
            case pauseBtn.NEWGAME:
                UIScreenController.Instance.pushPopup("SelectPopup_Restart");
                break;
            case pauseBtn.CONTINUE:
                Time.timeScale = 1.0f;
                UIScreenController.Instance.closePopup("PausePopup");
                AdmobManager.Instance.hideMiddle();
                AdmobManager.Instance.showBanner();
                break;
        }
	}
}
