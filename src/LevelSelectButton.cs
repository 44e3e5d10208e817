using UnityEngine;

/// <summary>
/// Level buttons: practice has no opponent, the others set the computer's skill.
/// </summary>
public class LevelSelectButton : MonoBehaviour
{
	[SerializeField]
	private Game.GameLevel _gameLevel;

	void OnClick()
	{
		Game.Instance.gameLevel = _gameLevel;
		UIScreenController.Instance.pushScreen("IngameUI");
	}
}
