/*
 * Highlights the board target to aim at next. setEffect chooses a target code for the game type,
 * hands it to one board's selecter and restarts the pulse. Update then loops the material's alpha
 * through fade in, hold and fade out, 0.4 s each.
 */
using UnityEngine;

public class TargetEffectController : MonoBehaviour {

	private enum State {
		FADE_IN,
		FADE_OUT,
		SHOW,
		HIDE,
	}

	[SerializeField]
	private Material material;
	private float _time;
	private const float FADE_DURATION = 0.4f;
	private const float FADE_ALPHA = 1.0f;
	[SerializeField]
	private TargetEffectSelecter[] _selecter = new TargetEffectSelecter[4];

	private State _state;

	public void setEffect( int boardType, bool isEffect )
	{
		Color color = material.color;
		color.a = 0.0f;
		material.color = color;
		_time = 0.0f;
		_state = State.FADE_IN;

		int index = 1;
		// -1 asks for no highlight (COUNT_UP, or isEffect false) and -2 for cricket rules. Other
		// games pick a target number, with a separate pick on board type 2 in ZERO_ONE_STAGE.
		if( Game.Instance.gameType == Game.GameType.COUNT_UP || !isEffect ) {
			index = -1;
		} else if( Game.Instance.gameType == Game.GameType.CRICKET ) {
			index = -2;
		} else if( Game.Instance.boardType == 2 &&
				Game.Instance.gameType == Game.GameType.ZERO_ONE_STAGE ) {
			index = 	Game.Instance.pickZeroOneNumber5Board();
		} else {
			index = Game.Instance.pickNumber();
		}

		int multiple = 0;
		// Positive codes split into hundreds and remainder, so 315 gives multiple 3 and number 15.
		// Negative codes pass through with multiple 0.
		if( index > 0 ) {
			multiple = index/100;
			index %= 100;
		}

		// boardType is 1-based, so board 1 uses _selecter[0].
		_selecter[boardType-1].setEffect( index, multiple );
	}

	private void Update()
	{
		_time += Time.deltaTime;
		if( _state == State.FADE_IN ) {
			if( _time < FADE_DURATION ) {
				float rate = _time / FADE_DURATION;
				float value = FADE_ALPHA * rate;
				Color c = material.color;
				c.a = value;
				material.color = c;
			} else {
				Color c = material.color;
				c.a = FADE_ALPHA;
				material.color = c;
				_state = State.SHOW;
				_time = 0.0f;
			}
		} else if( _state == State.SHOW ) {
			if( _time < FADE_DURATION ) {
				return;
			}
			_state = State.FADE_OUT;
			_time = 0.0f;
		} else if( _state == State.FADE_OUT ) {
			if( _time < FADE_DURATION ) {
				float rate = 1.0f - (_time / FADE_DURATION);
				float value = FADE_ALPHA * rate;
				Color c = material.color;
				c.a = value;
				material.color = c;
			} else {
				Color c = material.color;
				c.a = 0.0f;
				material.color = c;
				_state = State.FADE_IN;
				_time = 0.0f;
			}
		}
	}
}
