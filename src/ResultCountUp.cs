using UnityEngine;

public class ResultCountUp : ResultPanel {
	
	[SerializeField]
	private UILabel[] _myRound;
	[SerializeField]
	private UILabel[] _enemyRound;

	[SerializeField]
	private UILabel _myTotalScore;
	[SerializeField]
	private UILabel _enemyTotalScore;

	private void OnEnable()
	{
		// The base class sets up the result and player markers first.
		base.OnEnable();

		// reset
		for(int idx = 0; idx < _enemyRound.Length; idx++)
		{
			_enemyRound[idx].enabled = false;
		}

		int myScore = Game.Instance.getPlayerScore(0);
		int enemyScore = Game.Instance.getPlayerScore(1);

		// アチーブメント開放チェック
		if(Game.Instance.isWin == GameInfo.WIN)
		{
			PlayerInfo.Instance.checkClassicAchi(Game.Instance.gameType, myScore);
		}

		_myTotalScore.text = myScore.ToString();

		// GameLevel.NONE means there is no opponent, so the opponent total stays hidden.
		if(Game.Instance.gameLevel != Game.GameLevel.PRACTICE)
		{
			_enemyTotalScore.enabled = true;
			_enemyTotalScore.text = enemyScore.ToString();
		}else
		{
			_enemyTotalScore.enabled = false;
		}

		// One label per round; both round label arrays need COUNT_UP_ROUND_LIMIT (8) entries.
		// Opponent labels are shown again by setLabel even when there is no opponent.
		for(int r = 0; r < GameInfo.COUNT_UP_ROUND_LIMIT; r++)
		{
			setLabel(_myRound[r], Game.Instance.getRoundScore(0, r));
			setLabel(_enemyRound[r], Game.Instance.getRoundScore(1, r));
		}

	}

	private void setLabel(UILabel label, int score)
	{
		if(!label.enabled)
			label.enabled = true;

		label.text = score.ToString();
	}
}
