/*
 * Sets up the parts shared by every result screen: the share button, the win, lose or draw sprite,
 * and the player labels for the current game mode. Subclasses declare their own OnEnable and call
 * this one first, then fill in their scores.
 */
using UnityEngine;

public class ResultPanel : MonoBehaviour {

	[SerializeField]
	private UISprite _player1;
	[SerializeField]
	private UISprite _player2;
	[SerializeField]
	private UISprite _com;

	[SerializeField]
	private UISprite _multi_1p;
	[SerializeField]
	private UISprite _multi_2p;

	[SerializeField]
	protected UISprite _win;
	[SerializeField]
	protected UISprite _lose;
	[SerializeField]
	protected UISprite _draw;

	[SerializeField]
	protected UISprite _1p;
	[SerializeField]
	protected UISprite _2p;

	[SerializeField]
	private GameObject _shareButton;

	protected void OnEnable()
	{
		// The share button is hidden in MULTI, shown in DUAL, and in other modes shown only on a
		// win.
		if(Game.Instance.gameMode == Game.GameMode.MULTI){

			_shareButton.SetActive(false);

		}else if(Game.Instance.gameMode == Game.GameMode.DUAL ) {
			_shareButton.SetActive(true);
		}else{
			if(Game.Instance.isWin == GameInfo.WIN)
			{
				_shareButton.SetActive(true);
			}else
			{
				_shareButton.SetActive(false);
			}
		}

		// 勝敗表示
		int result = Game.Instance.isWin;
		_win.enabled = result == GameInfo.WIN;
		_lose.enabled = result == GameInfo.LOSE;
		_draw.enabled = result == GameInfo.DRAW;

		// In DUAL the win sprite names the winner: WIN shows it with the 1P marker, LOSE shows it
		// with 2P, and DRAW shows the draw sprite with neither marker.
		if(Game.Instance.gameMode == Game.GameMode.DUAL)
		{
			if(result == GameInfo.LOSE)
			{
				_win.enabled = true;
				_lose.enabled = false;
			}
			_1p.enabled = result == GameInfo.WIN;
			_2p.enabled = result == GameInfo.LOSE;
		}else{
			_1p.enabled = false;
			_2p.enabled = false;
		}

		// Modes not listed here leave the player sprites as they were.
		switch(Game.Instance.gameMode)
		{
		case Game.GameMode.DUAL:
			_player1.enabled = true;
			_player2.enabled = true;
			_com.enabled 	 = false;
			
			_multi_1p.enabled = false;
		
			_multi_2p.enabled = false;


			break;
		
		case Game.GameMode.SINGLE:
			// Practice has no opponent, so only the player 1 sprite is shown; other levels also
			// show the COM sprite.
			if(Game.Instance.gameLevel == Game.GameLevel.PRACTICE)
			{
				_player1.enabled = true;
				_player2.enabled = false;
				_com.enabled = false;
				
				_multi_1p.enabled = false;
			
				_multi_2p.enabled = false;

			} else
			{
				_player1.enabled = true;
				_player2.enabled = false;
				_com.enabled = true;
				
				_multi_1p.enabled = false;
			
				_multi_2p.enabled = false;

			}
			break;
			
			case Game.GameMode.MULTI:
				_player1.enabled = false;
				_player2.enabled = false;
				_com.enabled = false;
				
				_multi_1p.enabled = true;
				_multi_2p.enabled = true;
				break;
		
		}
	}
}
