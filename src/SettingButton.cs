 /*
  * Handles the settings popup buttons. _target is used in two ways: dart buttons move it onto
  * themselves as a marker of the current dart, and the SOUND button sends it a message. Locked
  * dart types show a toast at most once per enable instead of being selected.
  */
 using UnityEngine;
 
 public class SettingButton : MonoBehaviour 
 {
 	private enum ButtonType
 	{
 		NONE,
 		CLOSE,
 		SOUND,
 		FACEBOOK,
 		INFO,
 		
 		DART_NORMAL,
 		DART_30,
 		DART_100,
 		DART_200,
		GDPR
 	}
 	
 	[SerializeField]
 	private ButtonType _type;

 	[SerializeField]
 	private GameObject _target;
 	
 	/// <summary>
 	/// Allows one toast per enable, so repeated clicks on locked darts do not stack messages.
 	/// </summary>
 	private bool _isShowAbleToast = true;
 	
 	void OnEnable()
 	{
 		// Moves the marker onto whichever dart button matches the saved dart type, so the popup
 		// opens with the current choice marked.
 		_isShowAbleToast = true;
 		
 		switch(_type)
 		{
 			case ButtonType.DART_NORMAL:
 			{
 				if (_target != null && PlayerInfo.Instance.dartType == PlayerInfo.DartType.NORMAL)
 				{
 					_target.transform.position = gameObject.transform.position;
 				}
 				break;
 			}
 			
 			case ButtonType.DART_30:
 			{
 				if (_target != null && PlayerInfo.Instance.dartType == PlayerInfo.DartType.WIN_30)
 				{
 					_target.transform.position = gameObject.transform.position;
 				}
 				break;
 			}
 			
 			case ButtonType.DART_100:
 			{
 				if (_target != null && PlayerInfo.Instance.dartType == PlayerInfo.DartType.WIN_100)
 				{
 					_target.transform.position = gameObject.transform.position;
 				}
 				break;
 			}
 			
 			case ButtonType.DART_200:
 			{
 				if (_target != null && PlayerInfo.Instance.dartType == PlayerInfo.DartType.WIN_200)
 				{
 					_target.transform.position = gameObject.transform.position;
 				}
 				break;
 			}
 		}
 	}
 
 	void OnClick()
 	{
 		switch(_type)
 		{
            case ButtonType.CLOSE:
            {
            	UIScreenController.Instance.closePopup("SettingPopup");
            	SoundManager.Instance.playSound(SoundID.NO);
                break;
            }
            case ButtonType.SOUND:
            {
            	// BGM is started only when sound is turned on; the target is then asked to update
            	// its display through changeSound.
            	PlayerInfo.Instance.isSound = !PlayerInfo.Instance.isSound;
            	if (PlayerInfo.Instance.isSound)
            	{
            		SoundManager.Instance.playBGM();
            	}
            	
            	if (_target != null)
            	{
            		_target.SendMessage("changeSound", SendMessageOptions.DontRequireReceiver);
            	}
            	
                break;
            }
            case ButtonType.FACEBOOK:
            {
                // Opens a fixed external page in the browser.
                Application.OpenURL("https://www.facebook.com/velrovoplayen");
                break;
            }
            
            case ButtonType.INFO:
            {
                // Picks a localized article by the language code; a null or empty code, or any
                // unlisted code, opens the default article.
                string lang = Strings.Language;
                if (string.IsNullOrEmpty(lang))
                {
                	Application.OpenURL("https://en.wikipedia.org/wiki/Darts");
                }
                else
                {
					if (lang.Equals("ko"))
	                {
	                	Application.OpenURL("https://ko.wikipedia.org/wiki/%EB%8B%A4%ED%8A%B8");
	                }
	                else if (lang.Equals("ja"))
	                {
	                	Application.OpenURL("https://ja.wikipedia.org/wiki/%E3%83%80%E3%83%BC%E3%83%84");
	                }
	                else if (lang.Equals("ru"))
	                {
	                	Application.OpenURL("https://ru.wikipedia.org/wiki/%D0%94%D0%B0%D1%80%D1%82%D1%81");
	                }
	                else if (lang.Equals("de"))
	                {
	                	Application.OpenURL("https://de.wikipedia.org/wiki/Darts");
	                }
	                else if (lang.Equals("fr"))
	                {
	                	Application.OpenURL("https://fr.wikipedia.org/wiki/Fl%C3%A9chettes");
	                }
	                else if (lang.Equals("es"))
	                {
	                	Application.OpenURL("https://es.wikipedia.org/wiki/Dardos");
	                }
	                else if (lang.Equals("it"))
	                {
	                	Application.OpenURL("https://it.wikipedia.org/wiki/Freccette");
	                }
	                else if (lang.Equals("tr"))
	                {
	                	Application.OpenURL("https://tr.wikipedia.org/wiki/Dart");
	                }
	                else if (lang.Equals("zhc"))
	                {
	                	// zhc and zht open the same article.
	                	Application.OpenURL("https://zh.wikipedia.org/wiki/%E9%A3%9B%E9%8F%A2");
	                }
	                else if (lang.Equals("zht"))
	                {
	                	Application.OpenURL("https://zh.wikipedia.org/wiki/%E9%A3%9B%E9%8F%A2");
	                }
	                else
	                {
	                	Application.OpenURL("https://en.wikipedia.org/wiki/Darts");
	                }
                }
                break;
            }
            
            case ButtonType.DART_NORMAL:
            {
            	// The normal dart has no unlock requirement.
            	PlayerInfo.Instance.dartType = PlayerInfo.DartType.NORMAL;
            	if (_target != null)
 				{
 					_target.transform.position = gameObject.transform.position;
 				}
            	break;
            }
            
            case ButtonType.DART_30:
            {
            	// Each reward dart needs rewardCount at or above its own threshold, DART_REWARD_1,
            	// 2 or 3.
            	if (PlayerInfo.Instance.rewardCount >= GameInfo.DART_REWARD_1)
            	{
            		PlayerInfo.Instance.dartType = PlayerInfo.DartType.WIN_30;
            		if (_target != null)
 					{
 						_target.transform.position = gameObject.transform.position;
 					}
            	}
            	else
            	{
            		if (_isShowAbleToast == true)
            		{
	            		Toast.Message(Strings.Get(StringID.REQUIRE_MULTI_3_WIN));
	            		_isShowAbleToast = false;
            		}
            	}
            	break;
            }
            
            case ButtonType.DART_100:
            {
            	if (PlayerInfo.Instance.rewardCount >= GameInfo.DART_REWARD_2)
            	{
            		PlayerInfo.Instance.dartType = PlayerInfo.DartType.WIN_100;
            		if (_target != null)
 					{
 						_target.transform.position = gameObject.transform.position;
 					}
            	}
            	else
            	{
            		if (_isShowAbleToast == true)
            		{
	            		Toast.Message(Strings.Get(StringID.REQUIRE_MULTI_100_WIN));
	            		_isShowAbleToast = false;
            		}
            	}
            	break;
            }
            
            case ButtonType.DART_200:
            {
            	if (PlayerInfo.Instance.rewardCount >= GameInfo.DART_REWARD_3)
            	{
            		PlayerInfo.Instance.dartType = PlayerInfo.DartType.WIN_200;
            		if (_target != null)
 					{
 						_target.transform.position = gameObject.transform.position;
 					}
            	}
            	else
            	{
            		if (_isShowAbleToast == true)
            		{
	            		Toast.Message(Strings.Get(StringID.REQUIRE_MULTI_200_WIN));
	            		_isShowAbleToast = false;
            		}
            	}
            	break;
            }
            
            case ButtonType.GDPR:
            {
            	// Pushes the GDPR popup.
            	UIScreenController.Instance.pushPopup("GdprPopup");
            	
            	break;
            }
        }
 	}
}
