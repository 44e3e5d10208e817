/*
 * Adds the zero-one round and score figures to the shared result panel. After the base enable
 * logic it shows both players' throw turns and totals. On a win it passes the player's throw count
 * to checkClassicAchi, and in practice games it hides the opponent's labels.
 */
using UnityEngine;

public class ResultZeroOne : ResultPanel {

	[SerializeField]
	private UILabel _myRound;
	[SerializeField]
	private UILabel _enemyRound;

	[SerializeField]
	private UILabel _myTotalScore;
	[SerializeField]
	private UILabel _enemyTotalScore;

	private void OnEnable() {

		base.OnEnable();

		// スコアの表示
		int score = Game.Instance.getPlayerScore( 0 );
		int enemyScore = Game.Instance.getPlayerScore( 1 );

		int throwTurn = Game.Instance.getThrowTurn( 0 );
		int enemyThrowTurn = Game.Instance.getThrowTurn( 1 );

		// プレイ履歴の保存
		if( Game.Instance.isWin == GameInfo.WIN ) {
			PlayerInfo.Instance.checkClassicAchi( Game.Instance.gameType, throwTurn );
		}

		// 描画
		_myRound.text = throwTurn.ToString();
		_myTotalScore.text = score.ToString();

		// The opponent's labels are enabled or disabled in place; their objects stay active.
		if( Game.Instance.gameLevel != Game.GameLevel.PRACTICE ) {
			_enemyRound.enabled = true;
			_enemyRound.text = enemyThrowTurn.ToString();
			_enemyTotalScore.enabled = true;
			_enemyTotalScore.text = enemyScore.ToString();
		} else {
			_enemyRound.enabled = false;
			_enemyTotalScore.enabled = false;
		}
	}
}
