/*
 * Shows per-round markers and a total on a score board. setScore picks a marker sprite from the
 * round's score, init hides every marker, and setTotalScore writes the total when a label is set.
 */
using UnityEngine;

public class HarfitBoardController : ScoreBoardController {

	[SerializeField]
	private UILabel _totalScore;


	[SerializeField]
	private UISprite[] _scoreSprite;


	public override void setScore (int index, int score)
	{
		// Indexes past the end of the sprite array are ignored.
		if(index >= _scoreSprite.Length)
			return;

		// -1 and positive scores pick two different sprites; zero and other negative scores hide
		// the marker.
		_scoreSprite[index].enabled = score > 0 || score == -1;

		if(score == -1)
		{
			_scoreSprite[index].spriteName = "UiCricket2";
		}
		else if(score > 0)
		{
			_scoreSprite[index].spriteName = "UiHalfit";
		}
		else
		{
			_scoreSprite[index].enabled = false;
		}
	}

	public override void setTotalScore(int score)
	{
		if(_totalScore != null)
			_totalScore.text = score.ToString();
	}

	public override void init()
	{
		for(int i = 0; i < _scoreSprite.Length; i++)
		{
			if(_scoreSprite[i].enabled)
			{
				_scoreSprite[i].enabled = false;
			}
		}
	}
}
