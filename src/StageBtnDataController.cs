using UnityEngine;

public class StageBtnDataController : MonoBehaviour {

	[SerializeField]
	private StageButton[] _btn;

	/// <summary>
	/// スクロールビューの番号(1スクロールビュー５つ)を設定する
	/// </summary>
	/// <param name="scrollIndex">Scroll index.</param>
	public void setScrollIndex( int scrollIndex )
	{
		// Each row shows _btn.Length stages numbered from 1; with 5 buttons, row 2 shows stages 11
		// to 15. Buttons past MAX_STAGE are hidden.
		int lineIndex = scrollIndex * _btn.Length;
		for( int i = 0; i < _btn.Length; ++i ) {
			if( lineIndex + i + 1 > GameInfo.MAX_STAGE ) {
				if( _btn[i].gameObject.activeSelf ) {
					_btn[i].gameObject.SetActive( false );
				}
			} else {
				if( !_btn[i].gameObject.activeSelf ) {
					_btn[i].gameObject.SetActive( true );
				}
				_btn[i].setIndex( lineIndex + i + 1 );
			}
		}
	}
}
