 /*
  * On click, leaves the multiplayer room and closes the wait popup.
  */
 using UnityEngine;
 
 
 public class WaitButton : MonoBehaviour
 {
 	void OnClick()
 	{
		SocialManager.Instance.LeftRoom();
		UIScreenController.Instance.closePopup("WaitPopup");
 	}
}
