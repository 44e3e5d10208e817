/*
 * A score board that hides every active score label, both when it is enabled (after the base
 * enable logic) and on init.
 */
using UnityEngine;

public class CountUpBoardController : ScoreBoardController
{
	private void OnEnable()
	{
		base.OnEnable();
		
		for (int i = 0; i < _scoreLabel.Length; i++)
		{
			if (_scoreLabel[i].gameObject.activeSelf)
			{
				_scoreLabel[i].gameObject.SetActive(false);
			}			
		}
	}
	
	public override void init()
	{
		for (int i = 0; i < _scoreLabel.Length; i++)
		{
			if (_scoreLabel[i].gameObject.activeSelf)
			{
				_scoreLabel[i].gameObject.SetActive(false);
			}
		}
	}
}
