using UnityEngine;

/// <summary>
/// Game type buttons: classic play goes on to the level choice, dual play straight into the game.
/// </summary>
public class ModeSelectButton : MonoBehaviour
{
	[SerializeField]
	private Game.GameType _gameType;

	void OnClick()
	{
		Game.Instance.gameType = _gameType;
		if (Game.Instance.gameMode == Game.GameMode.SINGLE)
		{
			UIScreenController.Instance.pushScreen("LevelSelectUI");
		}
		else
		{
			UIScreenController.Instance.pushScreen("IngameUI");
		}
	}
}
