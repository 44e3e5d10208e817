/*
 * A score board that shows per-index marks as sprites and a total as label text.
 */
using UnityEngine;

public class CriketBoardController : ScoreBoardController
{
	[SerializeField]
	private UILabel _totalScore;

	[SerializeField]
	private UISprite[] _scoreSprite;
	
	/// <summary>
	/// Scores 1 to 3 pick a sprite by appending the score, so 2 gives UiCricket2; 0 and any other
	/// value hide the sprite, and indexes at or past the array length are ignored.
	/// </summary>
	public override void setScore(int index, int score)
	{
		if (index >= _scoreSprite.Length)
		{
			return;
		}
		
		switch (score)
		{
			case 0:
			default:
			{
				_scoreSprite[index].enabled = false;
				break;
			}
			
			case 1:
			{
				_scoreSprite[index].enabled = true;
				_scoreSprite[index].spriteName = "UiCricket1";
				break;
			}
			
			case 2:
			case 3:
			{
				string sptName = "UiCricket" + score;
				_scoreSprite[index].enabled = true;
				_scoreSprite[index].spriteName = sptName;
				break;
			}
		}
	}
	
	public override void setTotalScore(int score)
	{
		if (_totalScore != null)
		{
			_totalScore.text = score.ToString();
		}
	}
	
	public override void init()
	{
		for (int i = 0; i < _scoreSprite.Length; i++)
		{
			if (_scoreSprite[i].enabled)
			{
				_scoreSprite[i].enabled = false;
			}
		}
	}
}
