/*
 * Fills in a result screen after the shared setup in ResultPanel. It writes both players' totals,
 * runs the achievement check with the player's score on a win, and shows one mark sprite per row
 * for each player. The opponent's total is hidden in practice games.
 */
using UnityEngine;

public class ResultCriket : ResultPanel {
		
	[SerializeField]
	private UISprite[] _mySprite;
	[SerializeField]
	private UISprite[] _enemySprite;
	
	[SerializeField]
	private UILabel _myTotalScore;
	[SerializeField]
	private UILabel _enemyTotalScore;
	
	private void OnEnable()
	{
		base.OnEnable();

		// reset
		for(int idx = 0; idx < _enemySprite.Length; idx++)
		{
			_enemySprite[idx].enabled = false;
		}

		int myScore = Game.Instance.getPlayerScore(0);
		int enemyScore = Game.Instance.getPlayerScore(1);

		// アチーブメント開放チェック
		if(Game.Instance.isWin == GameInfo.WIN)
		{
			PlayerInfo.Instance.checkClassicAchi(Game.Instance.gameType, myScore);
		}

		_myTotalScore.text = myScore.ToString();

		if(Game.Instance.gameLevel != Game.GameLevel.PRACTICE)
		{
			_enemyTotalScore.enabled = true;
			_enemyTotalScore.text = enemyScore.ToString();
		}else
		{
			_enemyTotalScore.enabled = false;
		}

		// One sprite per target row; both sprite arrays need CRIKET_ROUND_LIMIT (7) entries.
		for(int r = 0; r < GameInfo.CRIKET_ROUND_LIMIT; r++)
		{
			setSprite(_mySprite[r], Game.Instance.getRoundScore(0, r));
			setSprite(_enemySprite[r], Game.Instance.getRoundScore(1, r));
		}
		
	}

	private void setSprite(UISprite sprite, int blockCount)
	{
		// Counts 1 to 3 each pick their own mark sprite; 0, negative counts and counts above 3
		// hide the sprite.
		if(blockCount == 1)
		{
			sprite.enabled = true;
			sprite.spriteName = "halfItCheck1";
		}
		else if(blockCount == 2)
		{
			sprite.enabled = true;
			sprite.spriteName = "halfItCheck2";
		}
		else if(blockCount == 3)
		{
			sprite.enabled = true;
			sprite.spriteName = "halfItCheck3";
		}
		else
		{
			sprite.enabled = false;
		}
	}
}
