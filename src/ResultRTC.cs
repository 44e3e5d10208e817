/*
 * Fills in a result screen after the shared setup in ResultPanel, showing each player's throw
 * count and points. On a win, the achievement check gets the throw count, not the score. The
 * opponent's values are hidden in practice games.
 */
using UnityEngine;

public class ResultRTC : ResultPanel {

	[SerializeField]
	private UILabel _myRound;
	[SerializeField]
	private UILabel _enemyRound;
	[SerializeField]
	private UILabel _myPoint;
	[SerializeField]
	private UILabel _enemyPoint;
	
	private void OnEnable()
	{
		base.OnEnable();

		int myThrow = Game.Instance.getThrowTurn(0);
		int enemyThrow = Game.Instance.getThrowTurn(1);

		// アチーブメント開放チェック
		if(Game.Instance.isWin == GameInfo.WIN)
		{
			PlayerInfo.Instance.checkClassicAchi(Game.Instance.gameType, myThrow);
		}

		_myRound.text = myThrow.ToString();
		
		int myScore = Game.Instance.getPlayerScore(0);
		int enemyScore = Game.Instance.getPlayerScore(1);
		
		_myPoint.text = myScore.ToString();

		// The opponent's labels are enabled again here, since practice runs hide them.
		if(Game.Instance.gameLevel != Game.GameLevel.PRACTICE)
		{
			_enemyRound.enabled = true;
			_enemyRound.text = enemyThrow.ToString();

			_enemyPoint.enabled = true;
			_enemyPoint.text = enemyScore.ToString();
		}else
		{
			_enemyRound.enabled = false;
			
			_enemyPoint.enabled = false;
		}
	}
}
