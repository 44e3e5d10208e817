/*
 * Applies a target code to every TargetEffect on one board. -1 gives each effect number 0 with
 * multiple 4. -2 keeps each effect's own number, giving multiple 0 to cricket targets not closed
 * by both players and 4 to all others. Any other code goes to every effect unchanged.
 */
using UnityEngine;

public class TargetEffectSelecter : MonoBehaviour {

	[SerializeField]
	private TargetEffect[] _effect;

	public void setEffect( int num, int multiple )
	{
		// -1の場合は無し、-2の場合はクリケットルール
		if( num == -1 ) {
			disableAllEffect();
			return;
		} else if( num == -2 ) {
			enableCriketEffect();
			return;
		}

		for( int i = 0; i < _effect.Length; ++i ) {
			_effect[i].setEffect( num, multiple );
		}
	}

	private void disableAllEffect()
	{
		foreach( TargetEffect target in _effect ) {
			target.setEffect( 0, 4 );
		}
	}

	private void enableCriketEffect()
	{
		for( int i = 0; i < _effect.Length; ++i ) {
			int num = _effect[i].num;
			if( isContainCriket( num ) ) {
				_effect[i].setEffect( num, 0 );
			} else {
				_effect[i].setEffect( num, 4 );
			}
		}
	}

	private bool isContainCriket( int num )
	{
		for( int i = 0; i < GameInfo.CRIKET_TARGET.Length; ++i ) {
			if( num == GameInfo.CRIKET_TARGET[i] ) {
				return isCriketEffect( i );
			}
		}

		return false;
	}

	private bool isCriketEffect( int index )
	{
		int myCount = 0;
		int enemyCount = 0;

		// A cricket target stays lit unless both the current player and the opponent have 3 or
		// more on it; counts of 3 and 2 keep it lit.
		int myNum = ( Game.Instance.currentPlayer == 0 ) ? 0 : 1;
		int enemyNum = ( Game.Instance.currentPlayer == 1 ) ? 0 : 1;

		myCount = Game.Instance.getRoundScore( myNum, index );
		enemyCount = Game.Instance.getRoundScore( enemyNum, index );

		if( myCount >= 3 && enemyCount >= 3 ) {
			return false;
		}

		return true;
	}
}
