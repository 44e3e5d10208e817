 /*
  * Shows one stage button as locked, next or cleared, and opens that stage on click; BACK returns
  * to the main menu.
  */
 using UnityEngine;
 
 
 public class StageButton : MonoBehaviour 
 {
 	private enum stageBtn
 	{
 		NONE,
 		STAGE_BTN,
 		BACK
 	}
 	
 	int _index;
 	
 	[SerializeField]
 	private UILabel _label;
 	
 	[SerializeField]
 	private UISprite _sprite;
 	
 	[SerializeField]
 	private stageBtn _btnType = stageBtn.STAGE_BTN;
 	
 	public void setIndex(int index)
 	{
 	    int clearStage = PlayerInfo.Instance.clearStage;
 		
 		_index = index;
 		// With clearStage 3, index 5 is locked with Stage5, a blank label and no collider, index 4
 		// is the open next stage with Stage1, and index 2 uses Stage plus its grade plus 1.
 		if (index > clearStage + 1)
 		{
 			_sprite.spriteName = "Stage5";
 			_label.text = " ";
 			GetComponent<BoxCollider>().enabled = false;
 		}
 		else if (index == (clearStage + 1))
 		{
 			_sprite.spriteName = "Stage1";
 			_label.text = index.ToString();
 			GetComponent<BoxCollider>().enabled = true;
 		}
 		else
 		{
 			int grade = PlayerInfo.Instance.getGrade(index) + 1;
 		    _sprite.spriteName =  "Stage" + grade.ToString();
 			_label.text = index.ToString();		
 			GetComponent<BoxCollider>().enabled = true;
 		}
 	}
 	
 	void OnClick()
 	{
 		switch(_btnType)
 		{
 			case stageBtn.STAGE_BTN:
 			{
                // The stage is stored before IngameUI is pushed so the screen can read it.
                PlayerInfo.Instance.currentStage = _index;
 				UIScreenController.Instance.pushScreen("IngameUI", false);
 				
 				break;
 			}
 			
 			case stageBtn.BACK:
 			{
                UIScreenController.Instance.pushScreen("MainUI", false);
 				break;
 			}
 		} 		
 	}
 }
