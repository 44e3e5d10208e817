/*
 * Shows a row of mission targets as flip panels, with a bobbing arrow over the one in play. init
 * lays out a head, the needed body panels and a tail centred on zero, labels them from mission
 * codes and shows only the first label. setScore marks earlier panels as hit and starts a flip on
 * the panel at the given index; slot 8 stands for the tail's final mission. Only one flip runs at
 * a time, and starting another snaps the running one to full size first.
 */
using UnityEngine;

public class StageRTCBoardController : ScoreBoardController {

	/// <summary>
	/// Panel and label each have a full scale and a zero-height one. Lerping between them squashes
	/// the panel vertically, which gives the flip look.
	/// </summary>
	private readonly Vector3 _panelScale = new Vector3(
			70.0f,
			73.0f,
			1.0f );

	private readonly Vector3 _panelScale_small = new Vector3(
			70.0f,
			0.0f,
			1.0f );

	private readonly Vector3 _labelScale = new Vector3(
			28.0f,
			28.0f,
			1.0f );

	private readonly Vector3 _labelScale_small= new Vector3(
			28.0f,
			0.0f,
			1.0f );


	private enum State {
		NONE,
		SCALE_DOWN,
		SCALE_UP,
	}

	[SerializeField]
	private UISprite[] _hitCircle;
	[SerializeField]
	private UISprite _arrow;
	[SerializeField]
	private GameObject _head;
	[SerializeField]
	private GameObject _tail;
	[SerializeField]
	private GameObject[] _body;
	[SerializeField]
	private UISprite[] _panel;
	private float _scaleTime;
	/// <summary>
	/// The panel and label now flipping. While _flipSprite is null, Update plays no flip.
	/// </summary>
	private UISprite _flipSprite;
	private UILabel _flipLabel;
	private State _state;
	private const float SCALE_DURATION = 0.2f;
	private enum ArrowState {
		NONE,
		MOVE_UP,
		MOVE_DOWN,
	}
	private float _arrowTime;
	private ArrowState _arrowState;
	private const float MOVE_DURATION = 0.5f;
	private const float ARROW_YPOS_TOP = 70.0f;
	private const float ARROW_YPOS_BOTTOM = 55.0f;

	private void OnEnable() {
		init();
	}

	public override void init()
	{
		for( int i = 0; i < _scoreLabel.Length; ++i ) {
			_scoreLabel[i].enabled = false;
			_hitCircle[i].enabled = false;
		}
		_scoreLabel[0].enabled = true;

		// 描画物の初期化
		int count = MissionHandler.Instance.getMissionCount()-1;
		Vector3 pos = _head.transform.localPosition;
		pos.x = -(count * 35);
		_head.transform.localPosition = pos;
		pos = _tail.transform.localPosition;
		pos.x = (count * 35);
		_tail.transform.localPosition = pos;
		for( int i = 0; i < _body.Length; ++i ) {
			pos = Vector3.zero;
			pos.x = (count -1) * -35 + (i * 35) * 2;

			if( i >= count ) {
				if( _body[i].activeSelf ) {
					_body[i].SetActive( false );
				}
				continue;
			}

			GameObject boardObj = _body[i];
			if( !boardObj.activeSelf ) {
				boardObj.SetActive( true );
			}
			boardObj.transform.localPosition = pos;

			int mission = MissionHandler.Instance.getMissionInfo( i );
			string str = string.Empty;
			// The hundreds digit picks a letter prefix and the remainder is the number shown, so
			// 220 becomes "D20" and 17 stays "17".
			if( mission >= 300 ) {
				str = "T";
			} else if( mission >= 200 ) {
				str = "D";
			} else if( mission >= 100 ) {
				str = "S";
			} else {
				str = string.Empty;
			}
			mission %= 100;
			str += mission.ToString();

			_scoreLabel[i].text = str;

			// 矢印のセット
			pos = _body[0].transform.localPosition;
			_arrow.transform.localPosition = new Vector3(
					pos.x,
					ARROW_YPOS_BOTTOM,
					0.0f );
		}

		if( !_tail.activeSelf ) {
			_tail.SetActive( true );
		}

		// The last mission is labelled with the same scheme into slot 8, the tail's label.
		int missionNumber = MissionHandler.Instance.getMissionInfo( count );
		string missionStr = string.Empty;
		if( missionNumber > 300 ) {
			missionStr = "T";
		} else if( missionNumber >= 200 ) {
			missionStr = "D";
		} else if( missionNumber >= 100 ) {
			missionStr = "S";
		} else {
			missionStr = string.Empty;
		}
		missionNumber %= 100;
		missionStr += missionNumber.ToString();

		_scoreLabel[8].text = missionStr;
	}

  /////////////////////////////
	//エフェクト
  /////////////////////////////
	public override void setScore( int index, int score )
	{
		// 点数を設定（不可視状態）
		for( int i = 0; i < _body.Length && i <= index; ++i ) {
			// アニメーションエフェクト
			if( i == index ) {
				// Entries before index show their label and hit circle. The entry at index is
				// hidden, and if its body panel is active it starts flipping.
				if( _body[i].activeSelf ) {
					// A flip still running is finished at once, so its panel and label are not
					// left squashed.
					if( _flipSprite != null ) {
						_flipSprite.transform.localScale = _panelScale;

						_flipSprite.MakePixelPerfect();
					}
					if( _flipLabel != null ) {
						_flipLabel.enabled = true;
						_flipLabel.transform.localScale = _labelScale;
					}

					_flipSprite = _panel[i];
					_flipLabel = _scoreLabel[i];
					_state = State.SCALE_DOWN;
					_scaleTime = 0.0f;

					// 矢印も動かす
					Vector3 localPos = _arrow.transform.localPosition;
					localPos.x = _body[i].transform.localPosition.x;
					_arrow.transform.localPosition = localPos;
				}
			}

			if( i < index ) {
				_scoreLabel[i].enabled = true;
				_hitCircle[i].enabled = true;
			} else {
				_scoreLabel[i].enabled = false;
				_hitCircle[i].enabled = false;
			}

		}

		// 上がり
		if( index == MissionHandler.Instance.getMissionCount() ) {
			_hitCircle[8].enabled = true;
		} else {
			_hitCircle[8].enabled = false;
		}
		// The tail's mission is next, so slot 8 flips and the arrow moves to 33 past the tail's x.
		if( index == MissionHandler.Instance.getMissionCount()-1 ) {
			// アニメーションエフェクト
			if( _flipSprite != null ) {
				_flipSprite.transform.localScale = _panelScale;

				_flipSprite.MakePixelPerfect();
			}
			if( _flipLabel != null ) {
				_flipLabel.enabled = true;
				_flipLabel.transform.localScale = _labelScale;
			}

			_flipSprite = _panel[8];
			_flipLabel = _scoreLabel[8];
			_state = State.SCALE_DOWN;
			_scaleTime = 0.0f;

			// SCALE_UPではScaleがenlargeになるので、最初からLabelをshrinkにしておく
			_flipLabel.transform.localScale = _labelScale_small;

			// 矢印も動かす
			Vector3 localPos = _arrow.transform.localPosition;
			localPos.x = _tail.transform.localPosition.x + 33;
			_arrow.transform.localPosition = localPos;
		}
	}

	private void Update()
	{
		if( _flipSprite != null ) {
			_scaleTime += Time.deltaTime;
		
			// A flip takes 0.4 s. The panel height falls from 73 to 0 over 0.2 s, then panel and
			// label grow back over 0.2 s; at 0.1 s into SCALE_DOWN the height is 36.5.
			switch( _state ) {
			default:
			case State.NONE:
				// 何もしない
				break;
			case State.SCALE_DOWN:
				if( _scaleTime < SCALE_DURATION ) {
					// 小さくする
					float rate = _scaleTime / SCALE_DURATION;
					Vector3 size = Vector3.Lerp( _panelScale, _panelScale_small, rate );
					// Boardをシュリンク
					_flipSprite.transform.localScale = size;
				} else {
					_flipSprite.transform.localScale = _panelScale_small;
					_flipLabel.transform.localScale = _labelScale_small;
					// The label, hidden by setScore, comes back at zero height, so the value opens
					// along with the panel.
					_flipLabel.enabled = true;
					_scaleTime = 0.0f;
					_state = State.SCALE_UP;
				}
				break;

			case State.SCALE_UP:
				if( _scaleTime < SCALE_DURATION ) {
					// 大きくする
					float rate = _scaleTime / SCALE_DURATION;

					Vector3 size = Vector3.Lerp( _panelScale_small, _panelScale, rate );
					// Boardをエンラージ
					_flipSprite.transform.localScale = size;
					// 数値もエンラージ
					size = Vector3.Lerp( _labelScale_small, _labelScale, rate );
					_flipLabel.transform.localScale = size;
				} else {
					_flipSprite.transform.localScale = _panelScale;
					_flipSprite.MakePixelPerfect();
					_flipLabel.transform.localScale = _labelScale;
					_scaleTime = 0.0f;
					_state = State.NONE;
					// Clearing both ends the flip, so the next setScore starts a new one without
					// snapping.
					_flipSprite = null;
					_flipLabel = null;
				}
				break;
			}
		}

		// 矢印のアニメーション
		_arrowTime += Time.deltaTime;
		// The arrow moves between y 55 and 70, 0.5 s each way. It moves every frame regardless of
		// flips, and only its y changes here.
		switch( _arrowState ) {
		default:
		case ArrowState.NONE:
			_arrowState = ArrowState.MOVE_UP;
			_arrowTime = 0.0f;
			break;
		case ArrowState.MOVE_UP:
			if( _arrowTime < MOVE_DURATION ) {
				float rate = _arrowTime / MOVE_DURATION;
				float ypos = Mathf.Lerp( ARROW_YPOS_BOTTOM, ARROW_YPOS_TOP, rate );
				Vector3 pos = _arrow.transform.localPosition;
				pos.y = ypos;
				_arrow.transform.localPosition = pos;
			} else {
				Vector3 pos = _arrow.transform.localPosition;
				pos.y = ARROW_YPOS_TOP;
				_arrow.transform.localPosition = pos;
				_arrowTime = 0.0f;
				_arrowState = ArrowState.MOVE_DOWN;
			}
			break;
		case ArrowState.MOVE_DOWN:
			if( _arrowTime < MOVE_DURATION ) {
				float rate = _arrowTime / MOVE_DURATION;
				float ypos = Mathf.Lerp( ARROW_YPOS_TOP, ARROW_YPOS_BOTTOM, rate );
				Vector3 pos = _arrow.transform.localPosition;
				pos.y = ypos;
				_arrow.transform.localPosition = pos;
			} else {
				Vector3 pos = _arrow.transform.localPosition;
				pos.y = ARROW_YPOS_BOTTOM;
				_arrow.transform.localPosition = pos;
				_arrowTime = 0.0f;
				_arrowState = ArrowState.MOVE_UP;
			}
			break;
		}
	}
}
