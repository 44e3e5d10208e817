 /*
  * Forwards a click to the popup parent as a btnYes, btnNo, btnOk or btnMore message chosen by
  * _btnType. Nothing happens without a target, NONE is treated as YES, and NO also plays a sound.
  */
 using UnityEngine;
 
 
 // 선택창 버튼
public class SelectButton : MonoBehaviour 
{
	private enum BTN_TYPE
	{
		NONE,
		YES,
		NO,
		OK,
		MORE
	}
	
	[SerializeField]
	private BTN_TYPE _btnType;
	
	[SerializeField]
	private GameObject _target;  // 팝업부모
	
	void OnClick () 
	{
		if (_target == null)
		{
			return;		
		}

		switch(_btnType)
		{
			case BTN_TYPE.YES:
			default:
			{
				_target.SendMessage("btnYes", SendMessageOptions.DontRequireReceiver);
				break;
			}
			case BTN_TYPE.NO:
			{
				_target.SendMessage("btnNo", SendMessageOptions.DontRequireReceiver);
				SoundManager.Instance.playSound(SoundID.NO);
				break;
			}
			case BTN_TYPE.OK:
			{
				_target.SendMessage("btnOk", SendMessageOptions.DontRequireReceiver);
				break;
			}
			case BTN_TYPE.MORE:
			{
				_target.SendMessage("btnMore", SendMessageOptions.DontRequireReceiver);
				break;	
			}
		} 
	}
}
