/*
 * Fills in a result screen after the shared setup in ResultPanel. It writes both totals, runs the
 * achievement check with the player's score on a win, and shows a mark per round for each player,
 * with one sprite for a -1 round and another for any other value. The opponent's total is hidden
 * in practice games.
 */
using UnityEngine;

public class ResultHarfit : ResultPanel {
		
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
		
		// One sprite per round; both sprite arrays need HARF_IT_ROUND_LIMIT (6) entries.
		for(int r = 0; r < GameInfo.HARF_IT_ROUND_LIMIT; r++)
		{
			setSprite(_mySprite[r], Game.Instance.getRoundScore(0, r));
			setSprite(_enemySprite[r], Game.Instance.getRoundScore(1, r));
		}
	}
	
	private void setSprite(UISprite sprite, int blockCount)
	{
		// -1 picks one sprite and any other value, 0 included, picks the other, so every round
		// within the limit shows a mark.
		if(blockCount == -1)
		{
			sprite.enabled = true;
			sprite.spriteName = "halfItCheck2";
		}
		else
		{
			sprite.enabled = true;
			sprite.spriteName = "halfItCheck4";
		}
	}
}
