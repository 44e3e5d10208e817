/*
 * Moves the dart board along one of several preset paths and shows the matching rail graphics.
 * startAction turns a 1-based type into a path, raises too-small sizes and periods to a floor,
 * shows only that path's rails, picks the first waypoint pair and puts the board back at the local
 * origin. Update then moves the board each frame: it either spins it or lerps it between two
 * waypoints, calling getNextIndex at the end of each leg. The waypoint indices, the leg timer and
 * the direction flag are shared by these methods, so Update does nothing until startAction has
 * run. setBoardType and setBlockType change the board art and block layout separately from the
 * motion.
 */
using UnityEngine;

public class DartBoardController : MonoBehaviour {

	[SerializeField]
	private GameObject[] _board;

	[SerializeField]
	private BlockController _blockController;

	[SerializeField]
	private GameObject[] _rail_M = new GameObject[4];

	[SerializeField]
	private GameObject _rail_ver;

	[SerializeField]
	private GameObject _rail_hor;

	[SerializeField]
	private GameObject[] _rail_diamond = new GameObject[4];

	[SerializeField]
	private GameObject[] _rail_triangle = new GameObject[3];


	/// <summary>
	/// Zero-based after startAction: 0 still, 1 spin, 2 triangle, 3 diamond, 4 M zigzag, 5
	/// horizontal, 6 vertical; any other value hides every rail and Update leaves the board where
	/// it is.
	/// </summary>
	public int moveType;
	/// <summary>
	/// Path size in percent: Update multiplies waypoint coordinates on the moving axis by
	/// moveLength / 100, so 100 uses the waypoints as set and 50 halves them.
	/// </summary>
	public float moveLength = 100f;
	/// <summary>
	/// Seconds for one full cycle: one turn when spinning, or one pass over every leg of a path,
	/// e.g. four legs of moveValue / 4 each for the M and diamond paths.
	/// </summary>
	public float moveValue = 1f;


	[SerializeField]
	private Vector3[] _wayPoint_M = new Vector3[5];
	/// <summary>
	/// Starting waypoint for each path; startAction uses it to seed _movePhase for the matching
	/// waypoint array.
	/// </summary>
	private int mStartIndex = 2;

	[SerializeField]
	private Vector3[] _wayPoint_V = new Vector3[3];
	private int vStartIndex = 1;

	[SerializeField]
	private Vector3[] _wayPoint_H = new Vector3[3];
	private int hStartIndex = 1;
	
	[SerializeField]
	private Vector3[] _wayPoint_D = new Vector3[5];
	private int dStartIndex = 1;

	[SerializeField]
	private Vector3[] _wayPoint_T = new Vector3[4];
	private int tStartIndex = 0;
	

	/// <summary>
	/// _movePhase is the waypoint the current leg starts from and _nextPhase the one it ends at.
	/// </summary>
	private int _movePhase;
	private int _nextPhase;
	/// <summary>
	/// Step direction for getNextIndex; startAction does not reset it, so a ping-pong path that is
	/// started again keeps the direction the last run ended with.
	/// </summary>
	private bool _isIncrease = true;

	/// <summary>
	/// Seconds into the current leg; set back to zero at each leg's end.
	/// </summary>
	private float _time;
	private bool _isActionAble;


	public void startAction(int type, float length, float value)
	{
		// Callers pass 1-based types, so type 1 becomes moveType 0.
		moveType = type - 1;


		// Lengths and periods below 0.1 are raised to 0.1, which keeps moveValue from being zero
		// when Update divides by it.
		if(length < 0.1f)
		{
			length = 0.1f;
		}

		moveLength = length;

		if(value < 0.1f)
		{
			value = 0.1f;
		}

		moveValue = value;
		
		_time = 0;
		
		_isActionAble = true;

		// Each case hides every rail group except its own before showing its own, so switching
		// paths leaves no old rails visible.
		switch(moveType)
		{
		case 0:
		case 1:
		// Still, spin and unknown types share this branch: none of them has rails or waypoints to
		// set up.
		default:
			_rail_ver.SetActive(false);
			_rail_hor.SetActive(false);

			foreach(GameObject rail in _rail_M)
				rail.SetActive(false);

			foreach(GameObject rail in _rail_diamond)
				rail.SetActive(false);
			
			foreach(GameObject rail in _rail_triangle)
				rail.SetActive(false);

			break;
		case 4:
			_movePhase = mStartIndex;
			// Ping-pong over five waypoints: starting from index 2, the board goes to 3 and 4,
			// then back through 3, 2, 1 and 0, and forward again.
			_nextPhase = getNextIndex(_movePhase, _wayPoint_M.Length - 1);

			_rail_ver.SetActive(false);
			_rail_hor.SetActive(false);

			foreach(GameObject rail in _rail_diamond)
				rail.SetActive(false);
			
			foreach(GameObject rail in _rail_triangle)
				rail.SetActive(false);

			// All M rails use the angle and length of the first segment, with the sign flipped on
			// each one, so the waypoints must form equal-length zigzag legs. Like the path in
			// Update, the rails scale x by moveLength / 100.
			float railRatio = moveLength / 100f;
			Vector3 leg = _wayPoint_M[1] - _wayPoint_M[0];
			leg.x *= railRatio;
			float angle = Mathf.Atan2(leg.y, leg.x) * Mathf.Rad2Deg;

			float distance = leg.magnitude;

			for(int i = 0; i < _rail_M.Length; i++)
			{
				_rail_M[i].SetActive(true);

				// Each rail is placed at the midpoint of its leg, with rail i joining waypoints i
				// and i + 1, so _wayPoint_M needs one entry more than _rail_M.
				Vector3 pos = Vector3.Lerp(_wayPoint_M[i], _wayPoint_M[i + 1], 0.5f);
				pos.x *= railRatio;

				_rail_M[i].transform.localPosition = pos;
				_rail_M[i].transform.localEulerAngles = new Vector3(0, 0, angle);

				// The sign flips for each rail, so consecutive rails tilt in opposite directions.
				angle = -angle;

				// The x scale is set to the leg length in local units.
				_rail_M[i].transform.localScale = new Vector3(distance, 1f, 1f);
			}

			break;
		case 5:
			_movePhase = hStartIndex;
			_nextPhase = getNextIndex(_movePhase, _wayPoint_H.Length - 1);

			foreach(GameObject rail in _rail_M)
				rail.SetActive(false);
			_rail_ver.SetActive(false);

			foreach(GameObject rail in _rail_diamond)
				rail.SetActive(false);
			
			foreach(GameObject rail in _rail_triangle)
				rail.SetActive(false);

			_rail_hor.SetActive(true);

			Vector3 scaleH = _rail_hor.transform.localScale;
			// Waypoint 2's x is treated as half the width and doubled, so a path from -50 to 50 at
			// moveLength 100 gets an x scale of 100.
			scaleH.x = _wayPoint_H[2].x * 2 * (moveLength / 100f);
			_rail_hor.transform.localScale = scaleH;

			break;
		case 6:
			_movePhase = vStartIndex;
			_nextPhase = getNextIndex(_movePhase, _wayPoint_V.Length - 1);
			
			foreach(GameObject rail in _rail_M)
				rail.SetActive(false);
			_rail_hor.SetActive(false);

			foreach(GameObject rail in _rail_diamond)
				rail.SetActive(false);

			foreach(GameObject rail in _rail_triangle)
				rail.SetActive(false);

			_rail_ver.SetActive(true);

			Vector3 scaleV = _rail_ver.transform.localScale;
			// Waypoint 0's y is treated as half the height in the same way, and the result goes
			// into the rail's x scale.
			scaleV.x = _wayPoint_V[0].y * 2 * (moveLength / 100f);
			_rail_ver.transform.localScale = scaleV;
			
			break;
		case 3:
			_movePhase = dStartIndex;

			// Not ping-pong: the diamond moves one way only, from 1 to 2 and 3, then wraps to 0.
			_nextPhase = getNextIndex(_movePhase, _wayPoint_D.Length - 1, false);

			foreach(GameObject rail in _rail_M)
				rail.SetActive(false);
			_rail_ver.SetActive(false);
			_rail_hor.SetActive(false);

			foreach(GameObject rail in _rail_triangle)
				rail.SetActive(false);

			for(int i = 0; i < _rail_M.Length; i++)
			{
				_rail_diamond[i].SetActive(true);
			}

			break;
		case 2:
			_movePhase = tStartIndex;

			// The triangle moves 0, 1, 2 and wraps back to 0, so with four waypoints index 3 is
			// never a target.
			_nextPhase = getNextIndex(_movePhase, _wayPoint_T.Length - 1, false);

			foreach(GameObject rail in _rail_M)
				rail.SetActive(false);
			_rail_ver.SetActive(false);
			_rail_hor.SetActive(false);

			foreach(GameObject rail in _rail_diamond)
				rail.SetActive(false);

			for(int i = 0; i < _rail_triangle.Length; i++)
			{
				_rail_triangle[i].SetActive(true);
			}
			
			break;
		}

		// Puts the board at rest so spins and paths start from the origin with no rotation; on a
		// path, the first Update frame moves the board onto its starting leg.
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
	}

	private void Update()
	{
		if(!_isActionAble)
			return;

		_time += Time.deltaTime;

		switch(moveType)
		{
		case 0:
			break;
		case 1:
			Vector3 angles = transform.eulerAngles;
			// Turns at 360 / moveValue degrees per second: moveValue 2 gives 180 degrees a second,
			// one turn every 2 seconds.
			angles.z += 360f / moveValue * Time.deltaTime;
			transform.eulerAngles = angles;
			break;
		case 4:
			// Each M leg lasts moveValue / 4 seconds, and p rises from 0 to 1 over it: moveValue 2
			// gives 0.5-second legs, with p at 0.5 after 0.25 seconds.
			if(_time < moveValue * 0.25f)
			{
				float p = (_time * 4) / moveValue;
				Vector3 start	= _wayPoint_M[_movePhase];
				Vector3 end		= _wayPoint_M[_nextPhase];
				
				float lengthRatio = moveLength / 100f;
				
				start.x *= lengthRatio;
				end.x *= lengthRatio;
				
				Vector3 pos = Vector3.Lerp(start, end, p);
				transform.localPosition = pos;
				
			}else
			{
				// At the end of a leg the board snaps onto the exact target so rounding cannot
				// build up, then the next leg starts; time past the end is dropped when _time is
				// zeroed.
				Vector3 end		= _wayPoint_M[_nextPhase];
				
				float lengthRatio = moveLength / 100f;
				
				end.x *= lengthRatio;
				transform.localPosition = end;
				
				_movePhase = _nextPhase;
				_nextPhase = getNextIndex(_movePhase, _wayPoint_M.Length - 1);
				_time = 0;
			}
			break;
		case 5:
			// Horizontal and vertical paths have two legs per cycle, so each leg lasts half of
			// moveValue.
			if(_time < moveValue * 0.5f)
			{
				float p = (_time * 2) / moveValue;
				Vector3 start	= _wayPoint_H[_movePhase];
				Vector3 end		= _wayPoint_H[_nextPhase];
				
				float lengthRatio = moveLength / 100f;
				
				start.x *= lengthRatio;
				end.x *= lengthRatio;
				
				Vector3 pos = Vector3.Lerp(start, end, p);
				transform.localPosition = pos;
				
			}else
			{
				Vector3 end		= _wayPoint_H[_nextPhase];
				
				float lengthRatio = moveLength / 100f;
				
				end.x *= lengthRatio;
				transform.localPosition = end;
				
				_movePhase = _nextPhase;
				_nextPhase = getNextIndex(_movePhase, _wayPoint_H.Length - 1);
				_time = 0;
			}
			break;
		case 6:
			if(_time < moveValue * 0.5f)
			{
				float p = (_time * 2) / moveValue;
				Vector3 start	= _wayPoint_V[_movePhase];
				Vector3 end		= _wayPoint_V[_nextPhase];

				float lengthRatio = moveLength / 100f;

				// The vertical path moves along y, so y is scaled here instead of x.
				start.y *= lengthRatio;
				end.y *= lengthRatio;

				Vector3 pos = Vector3.Lerp(start, end, p);
				transform.localPosition = pos;
				
			}else
			{
				Vector3 end		= _wayPoint_V[_nextPhase];
				
				float lengthRatio = moveLength / 100f;
				
				end.y *= lengthRatio;
				transform.localPosition = end;
				
				_movePhase = _nextPhase;
				_nextPhase = getNextIndex(_movePhase, _wayPoint_V.Length - 1);
				_time = 0;
			}
			break;
		case 3:
			if(_time < moveValue * 0.25f)
			{
				float p = (_time * 4) / moveValue;
				Vector3 start	= _wayPoint_D[_movePhase];
				Vector3 end		= _wayPoint_D[_nextPhase];
				
				float lengthRatio = moveLength / 100f;
				
				start.x *= lengthRatio;
				end.x *= lengthRatio;
				
				Vector3 pos = Vector3.Lerp(start, end, p);
				transform.localPosition = pos;
				
			}else
			{
				Vector3 end		= _wayPoint_D[_nextPhase];
				
				float lengthRatio = moveLength / 100f;
				
				end.x *= lengthRatio;
				transform.localPosition = end;
				
				_movePhase = _nextPhase;
				_nextPhase = getNextIndex(_movePhase, _wayPoint_M.Length - 1, false);
				_time = 0;
			}
			break;
		case 2:
			// Three legs per cycle; the 0.33 limit ends the lerp when p reaches 0.99, and the else
			// branch then snaps the board to the end point.
			if(_time < moveValue * 0.33f)
			{
				float p = (_time * 3) / moveValue;
				Vector3 start	= _wayPoint_T[_movePhase];
				Vector3 end		= _wayPoint_T[_nextPhase];
				
				float lengthRatio = moveLength / 100f;
				
				start.x *= lengthRatio;
				end.x *= lengthRatio;
				
				Vector3 pos = Vector3.Lerp(start, end, p);
				transform.localPosition = pos;
				
			}else
			{
				Vector3 end		= _wayPoint_T[_nextPhase];
				
				float lengthRatio = moveLength / 100f;
				
				end.x *= lengthRatio;
				transform.localPosition = end;

				_movePhase = _nextPhase;
				_nextPhase = getNextIndex(_movePhase, _wayPoint_T.Length - 1, false);
				_time = 0;
			}
			break;
		}
	}

	/// <summary>
	/// ピンポン再生で次の要素番号を調べます-1=0⇔maximum=+1⇔maximum-1=-1⇔...
	/// </summary>
	/// <returns>次の要素番号</returns>
	/// <param name="index">現在の要素番号</param>
	/// <param name="maximum">最大値</param>
	/// <param name="isPingpong">ピンポン再生</param>
	private int getNextIndex(int index, int maximum, bool isPingpong = true)
	{
		// カウントアップ中に最大値に達したか
		if(_isIncrease)
		{
			// The direction flips on the call that reaches an end, and the step is taken in the
			// new direction: with maximum 4, index 4 returns 3.
			if(index == maximum)
			{
				_isIncrease = false;
			}
		}
		// カウントダウン中に最小値である0まで減ったか
		else
		{
			if(index == 0)
			{
				_isIncrease = true;
			}
		}

		// 新しい値を代入する
		index += _isIncrease ? 1 : (isPingpong) ? -1 : 1;

		// Without ping-pong, the index always counts up and wraps to 0 on reaching maximum, so
		// only 0 to maximum - 1 are visited: with maximum 4, index 3 returns 0.
		if(!isPingpong && index >= maximum)
		{
			index = 0;
		}

		// 新しい番号の値を返す
		return index;
	}

	public void setBoardType(int type)
	{
		// Types out of range fall back to board 1: with three boards, both 0 and 4 show board 1.
		if(type < 1) type = 1;

		if(type > _board.Length) type = 1;

		for(int i = 0; i < _board.Length; i++)
		{
			bool active = type - 1 == i;
			// Only boards whose state differs are toggled, and exactly one board ends up active.
			if(_board[i].activeSelf != active)
			{
				_board[i].SetActive(active);
			}
		}
	}

	public void setBlockType(int type)
	{
		// The type goes straight to the block controller with no range check here.
		_blockController.setBlock(type);
	}
}
