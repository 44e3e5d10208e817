using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Agree scene's button: records the player's agreement and goes on to the game.
/// </summary>
public class AgreeButton : MonoBehaviour
{
	void OnClick()
	{
		PlayerInfo.Instance.isAgree = true;
		SceneManager.LoadScene(UIScreens.SCENE_GAME);
	}
}
