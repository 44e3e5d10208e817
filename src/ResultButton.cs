 /*
  * Handles clicks on result popup buttons. Each button leaves the result popup for another screen,
  * except RETRY in multiplayer, which sends a rematch request, and SHARE_SCREENSHOT, which opens a
  * share dialog.
  */
 using UnityEngine;
 
 
 public class ResultButton : MonoBehaviour
 {
 	private enum RESULT_BTN
 	{
 		NONE,
 		STAGE, 	   // 개별 게임 선택
 		RETRY,     // 다시 시작
 		NEXT,      // 다음게임
 		MENU,      // 메인메뉴
		SHARE_SCREENSHOT
 	}
 	
 	[SerializeField]
 	private RESULT_BTN _btn_result;
 	
 	[SerializeField]
 	private UIButton _button;
 	
 	private bool _isSendRematch = false;
 	
 	/// <summary>
 	/// The NEXT button pulses between its scale and 1.1 in a ping-pong tween; the UIButton
 	/// reference is then taken from this object.
 	/// </summary>
 	void Start()
 	{
 	    if (_btn_result == RESULT_BTN.NEXT)
		{
			TweenScale tween = TweenScale.Begin(this.gameObject, 0.5f, new Vector3 (1.1f, 1.1f, 1.0f));
			tween.style = UITweener.Style.PingPong;
		}
		
		_button = GetComponent<UIButton>();
 	}

    void OnEnable()
    {
     	// Resets each time the popup shows, so one rematch request is allowed per showing; on the
     	// first enable this runs before Start, so _button is still the serialized reference.
     	_isSendRematch = false;
        
        if (_button != null)
        {
        	_button.isEnabled = true;
        }
        
    	if (_btn_result == RESULT_BTN.SHARE_SCREENSHOT)
		{
			gameObject.SetActive(true);
		}
    }
 	
 	void OnClick()
 	{
 	    switch (_btn_result)
 	    {
 	        case RESULT_BTN.STAGE:
            {
                UIScreenController.Instance.pushScreen("StageSelect", true);
                UIScreenController.Instance.closePopup("ResultPopup");
                
                break;
            }
 	        
 	        case RESULT_BTN.RETRY:
            {
                if (Game.Instance.gameMode == Game.GameMode.MULTI)
                {
	             	// The request is sent only once, and the button is disabled so it cannot be
	             	// pressed again.
	             	if (!_isSendRematch)
	             	{
	             		_isSendRematch = true;
	             		SocialManager.Instance.SendRematch();
	             	}
					
					if (_button != null)
					{
						_button.isEnabled = false;
					}
                }
                else
                {
                    UIScreenController.Instance.refreshScreen(true);
                    UIScreenController.Instance.closePopup("ResultPopup");
                }
                
                break;
            }
            case RESULT_BTN.NEXT:
            {                
                // currentStage is raised before refreshScreen so the refreshed screen loads the
                // next stage.
                Game.Instance.dontShowPause = true;
                
                PlayerInfo.Instance.currentStage += 1;
                
                UIScreenController.Instance.refreshScreen(true);
                UIScreenController.Instance.closePopup("ResultPopup");
                
                break;
            }
            
            case RESULT_BTN.MENU:
            {   
                if (Game.Instance.gameMode == Game.GameMode.STAGE)
                {
                    // Stage mode clears the camera offset before returning to the main menu.
                    Game.Instance.setCameraOffset(Vector3.zero);
                }
                
            	Game.Instance.dontShowPause = true;
            	
                UIScreenController.Instance.pushScreen("MainUI", true);
                UIScreenController.Instance.closePopup("ResultPopup");
            	
            	// Multiplayer also offers the review prompt if it has not been done, and leaves
            	// the room.
            	if (Game.Instance.gameMode == Game.GameMode.MULTI)
            	{
	            	if (PlayerInfo.Instance.isReview == false)
	            	{
	            		UIScreenController.Instance.showReview();
	            	}

            	    SocialManager.Instance.LeftRoom();
            	}
            	
                break;
            }
			case RESULT_BTN.SHARE_SCREENSHOT:
			{
				// Opens the share dialog with a fixed title and store link.
				Share.Show("Dart King", "https://play.google.com/store/apps/details?id=com.velrovo.dart");
				break;
			}
 	    }
 	}
}
