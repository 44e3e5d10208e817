/*
 * Drives one player's score board: it picks the COM or 2P badge, pulses a turn marker during that
 * player's turn, and writes per-slot scores. Update loops the marker's alpha through fade in, hold
 * and fade out. It hides and resets the marker when the turn passes or the game is in a setup,
 * camera, swap or finish state. setScore, setTotalScore and init are virtual so derived boards can
 * replace them.
 */
using UnityEngine;

public class ScoreBoardController : MonoBehaviour {

	private enum FadeState {
		NONE,
		FADE_IN,
		SHOW,
		FADE_OUT,
	}

	[SerializeField]
	private int _player;
	[SerializeField]
	private UISprite _turnSprite;
	private FadeState _fadeState;
	private float _time;
	private const float FADE_IN_DURATION = 1.0f;
	private const float FADE_SHOW_DURATION = 1.0f;
	private const float FADE_OUT_DURATION = 1.0f;
	[SerializeField]
	protected UILabel[] _scoreLabel;

	[SerializeField]
	private UISprite _2p;
	[SerializeField]
	private UISprite _com;

	public void OnEnable()
	{
		// Only the board for player 1 carries the badges. A single-player game shows COM; any
		// other mode shows 2P.
		if( _player == 1 ) {
			if( Game.Instance.gameMode == Game.GameMode.SINGLE ) {
				_com.enabled = true;
				_2p.enabled = false;
			} else {
				_com.enabled = false;
				_2p.enabled = true;
			}
		}
	}

	private void Update()
	{
		if( _turnSprite == null ) {
			return;
		}

		int currentPlayer = Game.Instance.currentPlayer;
		Game.GameState state = Game.Instance.gameState;
		if( currentPlayer == _player &&
				state != Game.GameState.INIT_GAME &&
				state != Game.GameState.INIT_GAME_NOCAM &&
				state != Game.GameState.FINISH &&
				state != Game.GameState.MOVE_CAMERA &&
				state != Game.GameState.TURN_SWAP ) {
			// ターン表示
			if( !_turnSprite.enabled ) {
				_turnSprite.enabled = true;
			}

			_time += Time.deltaTime;
			// Each state lasts one second, so one pulse takes three seconds; at 0.25 s into
			// FADE_IN the alpha is 0.25. NONE only switches to FADE_IN and keeps the time already
			// added.
			switch( _fadeState ) {
			default:
			case FadeState.NONE:
				_fadeState = FadeState.FADE_IN;
				break;
			case FadeState.FADE_IN:
				if( _time < FADE_IN_DURATION ) {
					float rate = _time / FADE_IN_DURATION;
					_turnSprite.alpha = rate;
				} else {
					_turnSprite.alpha = 1.0f;
					_fadeState = FadeState.SHOW;
					_time = 0.0f;
				}
				break;
			case FadeState.SHOW:
				if( _time < FADE_SHOW_DURATION ) {
					return;
				}
				_fadeState = FadeState.FADE_OUT;
				_time = 0.0f;
				break;
			case FadeState.FADE_OUT:
				if( _time < FADE_OUT_DURATION ) {
					float rate = 1.0f - (_time / FADE_OUT_DURATION);
					_turnSprite.alpha = rate;
				} else {
					_turnSprite.alpha = 0.0f;
					_fadeState = FadeState.FADE_IN;
					_time = 0.0f;
				}
				break;
			}
		} else {
			// ターン枠を消す
			if( _turnSprite.enabled ) {
				// Resetting the state and the time makes the marker fade in from zero on this
				// player's next turn.
				_turnSprite.alpha = 0.0f;
				_turnSprite.enabled = false;
				_fadeState = FadeState.NONE;
				_time = 0.0f;
			}
		}
	}

	public virtual void setScore( int index, int score )
	{
		if( _scoreLabel.Length == 0 ) {
			return;
		}
		// Indices past the last label are ignored. A label whose object is inactive is activated
		// before its text is set.
		if( index >= _scoreLabel.Length ) {
			return;
		}

		if( !_scoreLabel[index].gameObject.activeSelf ) {
			_scoreLabel[index].gameObject.SetActive( true );
		}
		_scoreLabel[index].text = score.ToString();
	}

	public virtual void setTotalScore( int score )
	{
	}

	public virtual void init()
	{
	}
}
