/*
 * Marks whose turn it is and shows the scores of the current turn's throws. During this panel's
 * player's turn, Update makes the turn sprite blink through fade in, hold and fade out. When the
 * turn ends, it hides the sprite and rewinds the blink. changeIcon shows the icon and score for
 * one throw slot, and reset, which OnEnable also calls, hides them all.
 */
using UnityEngine;

public class PlayerPanelController : MonoBehaviour {

	[SerializeField]
	private int _player;

	[SerializeField]
	private UISprite _turnSprite;
	
	private FadeState _fadeState;
	private enum FadeState{
		NONE,
		FADE_IN,
		SHOW,
		FADE_OUT
	};

	private float _time = 0f;
	private const float FADE_IN_DURATION 	= 1f;
	private const float FADE_SHOW_DURATION 	= 1f; 
	private const float FADE_OUT_DURATION 	= 1f;

	[SerializeField]
	private UISprite[] _throwIcon = new UISprite[3];

	[SerializeField]
	private UILabel[] _getScore = new UILabel[3];

	private void OnEnable()
	{
		reset();
		
		_turnSprite.alpha = 0f;
		_fadeState = FadeState.NONE;
	}

	private void OnDisable()
	{
		_turnSprite.alpha = 0f;
		_fadeState = FadeState.NONE;
	}

	private void Update()
	{
		int currentPlayer = Game.Instance.currentPlayer;
		Game.GameState state = Game.Instance.gameState;
		if(currentPlayer == _player && 
		   state != Game.GameState.INIT_GAME && 
		   state != Game.GameState.INIT_GAME_NOCAM && 
		   state != Game.GameState.FINISH && 
		   state != Game.GameState.MOVE_CAMERA && 
		   state != Game.GameState.TURN_SWAP )
		{
			if(!_turnSprite.enabled)
				_turnSprite.enabled = true;

			_time += Time.deltaTime;

			switch(_fadeState)
			{
			// NONE lasts one frame and moves to FADE_IN without changing alpha.
			case FadeState.NONE:
			default:
				_fadeState = FadeState.FADE_IN;
				break;
			case FadeState.FADE_IN:
				// Three one-second phases loop, making a three-second blink cycle.
				if(_time < FADE_IN_DURATION)
				{
					float a = _time / FADE_IN_DURATION;
					_turnSprite.alpha = a;
				}
				else{
					_turnSprite.alpha = 1f;
					_fadeState = FadeState.SHOW;
					_time = 0f;
				}
				break;
			case FadeState.SHOW:
				if(_time < FADE_SHOW_DURATION)
				{
					
				}
				else{
					_fadeState = FadeState.FADE_OUT;
					_time = 0f;
				}
				break;
			case FadeState.FADE_OUT:
				if(_time < FADE_OUT_DURATION)
				{
					float a = 1 - (_time / FADE_OUT_DURATION);
					_turnSprite.alpha = a;
				}
				else{
					_turnSprite.alpha = 0f;
					_fadeState = FadeState.FADE_IN;
					_time = 0f;
				}
				break;
			}

		}else
		{
			// Checking enabled makes this reset run once when the turn ends, not on every frame
			// after.
			if(_turnSprite.enabled)
			{
				_turnSprite.alpha = 0f;
				_turnSprite.enabled = false;
				
				_fadeState = FadeState.NONE;
				_time = 0f;
			}
		}
	}

	public void changeIcon(int throwCount, int score)
	{
		// 取得した値がマイナスならアブソリュートで+に変換する
		if(score < 0)
		{
			score = Mathf.Abs(score);
		}

		if(throwCount >= _throwIcon.Length)
		{
			return;
		}
		if(throwCount < 0)
		{
			return;
		}

		// throwCount 番目のアイコンを表示
		if(!_throwIcon[throwCount].gameObject.activeSelf)
		{
			_throwIcon[throwCount].gameObject.SetActive(true);
			_getScore[throwCount].gameObject.SetActive(true);
			_getScore[throwCount].text = score.ToString();
		}
	}

	public void reset()
	{
		// _getScore needs at least as many entries as _throwIcon.
		for(int i = 0; i < _throwIcon.Length; i++)
		{
			_throwIcon[i].gameObject.SetActive(false);
			_getScore[i].gameObject.SetActive(false);
		}
	}
}
