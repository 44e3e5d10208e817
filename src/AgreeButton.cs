using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Agree scene's button: records the player's agreement and goes on as the boot would, to the
/// GDPR question while it is owed, else to the game.
/// </summary>
public class AgreeButton : MonoBehaviour
{
	void OnClick()
	{
		PlayerInfo.Instance.isAgree = true;
		if (GdprManager.Instance.isGdprIpChecking || GdprManager.Instance.isGdprPopOn)
			SceneManager.LoadScene(UIScreens.SCENE_GDPR);
		else
			SceneManager.LoadScene(UIScreens.SCENE_GAME);
	}
}
