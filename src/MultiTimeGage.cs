/*
 * Runs a per-player turn timer shown as a draining gauge. It counts only while it is this gauge's
 * player's turn in an active play state. For player 0 it also blinks an alert over the last five
 * seconds, and on timeout it sets a loss and finish state and opens a popup. Other players' gauges
 * simply refill and restart on timeout. Outside the turn the gauge refills and the alert resets,
 * except in FINISH, where it is left as it stands.
 */
using UnityEngine;

public class MultiTimeGage : MonoBehaviour {

	[SerializeField]
	private int _player;

	[SerializeField]
	private UISprite _timeGage;

	private float _time;
	/// <summary>
	/// Seconds allowed per turn; the gauge drains from 1 to 0 over this time.
	/// </summary>
	private const float TIME_LIMIT = 26f; 
	
	public bool _isAlert = false;
	[SerializeField]
	private UISprite _alertSpr;

	private fadeState _fadeState;
	private enum fadeState{
		NONE,
		FADE_IN,
		SHOW,
		FADE_OUT
	};
	private const float FADE_DURATION = 0.5f;
	private float _fadeTime = 0;


	private void OnEnable()
	{
		_time = 0f;
		_isAlert = false;

		if(_player == 0)
		{
			_alertSpr.enabled = true;
			_alertSpr.alpha = 0f;
			_fadeState = fadeState.NONE;
		}
	}

	private void OnDisable()
	{
		if(_player == 0)
			_alertSpr.enabled = false;
	}

	private void Update()
	{
		int currentPlayer = Game.Instance.currentPlayer;
		Game.GameState state = Game.Instance.gameState;
		// Counts only on this gauge's player's turn and outside the setup, camera-move, turn-swap
		// and finish states.
		if(currentPlayer == _player && 
		   state != Game.GameState.INIT_GAME && 
		   state != Game.GameState.INIT_GAME_NOCAM && 
		   state != Game.GameState.FINISH && 
		   state != Game.GameState.MOVE_CAMERA && 
		   state != Game.GameState.TURN_SWAP )
		{
			_time += Time.deltaTime;
			if(_time < TIME_LIMIT)
			{
				// At 13 seconds the fill is 0.5; at 21.5 seconds 4.5 seconds remain, which is
				// under 5, so player 0's alert starts.
				float fill = 1f - (_time / TIME_LIMIT);
				_timeGage.fillAmount = fill;

				// アラート表示
				if(_player == 0 && !_isAlert && TIME_LIMIT - _time < 5f)
				{
					_isAlert = true;
					_fadeState = fadeState.FADE_IN;
					_alertSpr.alpha = 0f;

					SoundManager.Instance.playSound(SoundID.WARNING);
				}

			}
			else{
				if(_player == 0){
					_timeGage.fillAmount = 0;
					// Restarts the count so the loss fires once, even if a later frame leaves FINISH
					// (the main menu sets NONE) while this gauge is still active.
					_time = 0f;

					// 時間切れ
					Game.Instance.isWin = GameInfo.LOSE;
					Game.Instance.gameState = Game.GameState.FINISH;

					UIScreenController.Instance.pushPopup("GameshotPopup");

				}
				else{
					// Other players' gauges refill and restart on timeout; only player 0 ends the
					// game.
					_timeGage.fillAmount = 1;

					_time = 0;
				}
			}
		}
		else   
		{
			// In FINISH the gauge and alert are left as they are instead of being reset.
			if(state != Game.GameState.FINISH)
			{
				// 制限時間リセット
				_timeGage.fillAmount = 1;
				_time = 0;
				
				// アラートリセット
				if(_player == 0)
				{
					_isAlert = false;
					_alertSpr.alpha = 0f;
					
					_fadeState = fadeState.NONE;
				}
			}
		}

		if(_player == 0 && _isAlert)
		{
			_fadeTime += Time.deltaTime;
			// The alert loops through fade in, hold and fade out, 0.5 seconds each, a 1.5-second
			// cycle that runs until the turn ends.
			switch(_fadeState)
			{
			case fadeState.NONE:
			default:
				break;
			case fadeState.FADE_IN:
				if(_fadeTime < FADE_DURATION)
				{
					float a = _fadeTime / FADE_DURATION;
					_alertSpr.alpha = a;
				}
				else{
					_fadeTime = 0f;
					_alertSpr.alpha = 1f;
					_fadeState = fadeState.SHOW;
				}
				break;
			case fadeState.SHOW:
				if(_fadeTime < FADE_DURATION)
				{

				}
				else{
					_fadeTime = 0f;
					_fadeState = fadeState.FADE_OUT;
				}
				break;
			case fadeState.FADE_OUT:
				if(_fadeTime < FADE_DURATION)
				{
					float a = 1 - (_fadeTime / FADE_DURATION);
					_alertSpr.alpha = a;
				}
				else{
					_alertSpr.alpha = 0f;
					_fadeTime = 0f;
					_fadeState = fadeState.FADE_IN;
				}
				break;
			}
		}
	}
}
