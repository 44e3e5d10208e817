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
		if(Game.Instance.isWin == 1)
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
		
		// Fixed at 6 rounds; both sprite arrays need at least 6 entries.
		int roundCount = 6;
		for(int r = 0; r < roundCount; r++)
		{
			int score = 0;
			
			score = Game.Instance.getRoundScore(0, r);
			setSprite(_mySprite[r], score);
			
			score = Game.Instance.getRoundScore(1, r);
			setSprite(_enemySprite[r], score);
		}
	}
	
	/// <summary>
	/// -1 marks a round with its own sprite; every other value, 0 included, shows the other sprite,
	/// so no slot stays hidden.
	/// </summary>
	private void setSprite(UISprite sprite, int blockCount)
	{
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
