/*
 * Moves the game camera between a resting view and a close-up of a target along a cubic Bezier
 * curve, then fades a score display in and out. setApproach starts the move in. Update raises
 * _time from 0 to 1 while approaching and lowers it back to 0 while growing away. The growAway and
 * approach setters block each other, so only one direction runs at a time. _time is shared: it is
 * the curve parameter during moves and a realtime deadline during the score fade, and resetCamInfo
 * must run first because it builds the curve points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraMove : MonoBehaviour
{
    /// <summary>
    /// Receives the score display's alpha, 0 to 1, during the fade; the growAway setter sends 0 to
    /// hide it at once.
    /// </summary>
    public delegate void AlphaControl (float alpha);
	public event AlphaControl alphaCon;
	
	/// <summary>
	/// Receives Game.Instance.turnScore when an approach that removes darts reaches the target.
	/// </summary>
	public delegate void SetScore(int score);
	public event SetScore setScore;

    /// <summary>
    /// Fade phases after an approach: FADE_IN lasts 0.3 s, SHOW 0.5 s and FADE_OUT 0.5 s, each
    /// timed by a realtime deadline stored in _time.
    /// </summary>
    private enum ScoreState
    {
        FADE_IN, SHOW, FADE_OUT
    }

    private const float SCORE_FADE_IN = 0.3f;
    private const float SCORE_SHOW = 0.5f;
    private const float SCORE_FADE_OUT = 0.5f;
    private ScoreState _scoreState;
    private bool _isScoreEffect = false;


    //자식 오브젝트 할당.
    [SerializeField] private GameObject _target;
    
    [SerializeField] private Vector3 _startPosition;
    [SerializeField] private Vector3 _targetPosition;
    [SerializeField] private Vector3 _waypoint1;
    [SerializeField] private Vector3 _waypoint2;

    private float _time;

    [SerializeField] private bool _growAway = false;
    private bool _isAutoApproach = false;
   
    
    /// <summary>
    /// Set by setApproach; when true, starting a retreat removes darts, and the end of the approach
    /// publishes the score and starts the fade.
    /// </summary>
    private bool _isRemoveDart = false;
    
    /// <summary>
    /// Game state saved by setApproach before it switches to SHOW_PANEL; NONE means there is
    /// nothing to restore.
    /// </summary>
    private Game.GameState _state = Game.GameState.NONE;

    // Move Near Camera
	[SerializeField] private bool _approach = false;
	
	private bool _isReset;
	
	private Vector3 _camOffset = Vector3.zero;

    public bool growAway
    {
        get { return _growAway; }
        
        set
        {
			// Ignored while approaching, so a retreat cannot start until the approach has reached
			// the target.
			if (_approach)
			{
				return;
			}
            
        	// The player panel is reset before dart removal and the temp score after it, both only
        	// when setApproach passed isReset.
        	if (_isReset)
        	{
        		Game.Instance.resetIngamePlayerPanel();
        	}
        	
			if (_isRemoveDart)
			{
				Game.Instance.removeDart();
			}

        	if (_isReset)
        	{
        		Game.Instance.resetTempScore();
        	}

			// Cancels any pending automatic retreat from setGrowAway so it will not fire again
			// later.
			StopCoroutine("setGrowAway");
			
		    if (alphaCon != null)
		    {
		    	alphaCon(0f);
		    }
            
            // _time may still hold a realtime deadline from the score fade, far above 1; clamping
            // it makes the retreat start from the target end of the curve.
            if(_time > 1f)
                _time = 1f;

            _growAway = value;
        }
    }
    
    public bool approach
    {
        get { return _approach; }
        set
        {
			// Refused while a retreat is running; otherwise the camera popup is pushed before the
			// flag is set.
			if (growAway)
			{
				return;
			}
            
            UIScreenController.Instance.pushPopup("CameraPopup");
            _approach = value;
        }
    }
    
    
    void Start()
    {
    	resetCamInfo(Vector3.zero);
    }

    void Update()
    {
    	// 플레이어 점수판
    	if (_approach)
    	{
		    if(_hasDelay)
		    {
		        // The delay reuses _time as a counter: with a delay of 0.5 it counts up to 0.5,
		        // then resets to 0 so the curve starts from its beginning.
		        if(_time < _delay)
		        {
		            _time += Time.deltaTime;
		            return;
		        }
		        
		        _time = 0;
				_hasDelay = false;
				_delay = 0;
		    }

	        // _time grows by deltaTime each frame, so the move takes about one second of scaled
	        // time.
	        if(_time <= 1f)
	        {
		    	// get position
		        Vector3 pos = GetPointAtTime(_time);
		        transform.position = pos;
		        
				// The look point slides from the resting sight point at t 0 to the target at t 1.
				Vector3 camTarget = Vector3.Lerp(camSightPos, _target.transform.position, _time);
		        transform.LookAt(camTarget);
		        
		        Vector3 euler = transform.eulerAngles;
		        // Forcing the pitch to 3 degrees after LookAt keeps the camera level while only
		        // its yaw follows the look point.
		        euler.x = 3f;
		        transform.eulerAngles = euler;
		        
		        _time += Time.deltaTime;
	        }
	        else if(_time > 1f)
	        {
	            _time = 1f;
	            _approach = false;
	           
	           	if (_isRemoveDart)
	           	{
				    if (setScore != null)
				    {
				    	setScore(Game.Instance.turnScore);
				    }

				    // _time changes meaning here and becomes the realtime end of the fade-in.
				    _time = Time.realtimeSinceStartup + SCORE_FADE_IN;
				    _scoreState = ScoreState.FADE_IN;
	           	}

	           	Game.Instance.turnScore = 0; 
	            
	            // Automatic approaches retreat by themselves two seconds later through
	            // setGrowAway.
	            if (_isAutoApproach == true)
	            {
	                // 카메라 멀수 있도록 코일틴 호출 해 줌
	                StartCoroutine("setGrowAway");
	                _isAutoApproach = false;
	            }
	        }
    	}
    	
    	// The score fade runs only while the camera is still; realtimeSinceStartup is not affected
    	// by Time.timeScale.
    	if (_isScoreEffect && !_approach && !_growAway)
    	{
			if (_scoreState == ScoreState.FADE_IN)
			{
				if (Time.realtimeSinceStartup < _time)
				{
					// Example: with 0.15 s left of 0.3, t is 0.5 and the alpha sent is 0.5.
					float t = 1f - (_time - Time.realtimeSinceStartup) / SCORE_FADE_IN;
					float val = Mathf.Lerp(0f, 1f, t);
					val = Mathf.Clamp01(val);
					
				    if (alphaCon != null)
				    {
				    	alphaCon(val);
				    }
				}
				else
				{
				    if (alphaCon != null)
				    {
				    	alphaCon(1f);
				    }
				    
					_time = Time.realtimeSinceStartup + SCORE_SHOW;
					_scoreState = ScoreState.SHOW;
				}
			}
			else if (_scoreState == ScoreState.SHOW)
			{
				if (Time.realtimeSinceStartup < _time)
				{
				}
				else
				{
					_time = Time.realtimeSinceStartup + SCORE_FADE_OUT;
					_scoreState = ScoreState.FADE_OUT;
				}
			}
			else
			{
				if (Time.realtimeSinceStartup < _time)
				{
					// Example: with 0.1 s left of 0.5, t is 0.8 and the alpha is 0.2; once the
					// deadline passes, no further alpha values are sent.
					float t = 1f - (_time - Time.realtimeSinceStartup) / SCORE_FADE_OUT;
					float val = Mathf.Lerp(1f, 0f, t);
					val = Mathf.Clamp01(val);
					
				    if (alphaCon !=  null)
				    {
				    	alphaCon(val);
				    }
				}
			}
		}

        if (_growAway)
        {
            //멀어질 때는 (진행된 시간이 0보다 크다(0에 수렴)가 0일 때까지), 
            
			if (_time >= 0f)
			{
				_time -= Time.deltaTime;
			}
			else if (_time < 0f)
			{
			    _time = 0f;
			    _growAway = false;
			    
			    // After a finished game, a losing stage run shows ContinuePopup; any other result
			    // shows GameshotPopup unless that popup or ResultPopup is already current.
			    if (Game.Instance.gameState == Game.GameState.FINISH)
			    {
					if (Game.Instance.gameMode == Game.GameMode.STAGE && Game.Instance.isWin == GameInfo.LOSE)
					{
					    if (Game.Instance.gameMode == Game.GameMode.STAGE)
					    {
		                    UIScreenController.Instance.switchPopup("ContinuePopup");
					    }
					    else
					    {
			                UIScreenController.Instance.switchPopup("ResultPopup");
					    }
					}
					else
					{
		               	if (UIScreenController.Instance.getCurrentPopupName().Equals("ResultPopup") == false
		               	&& UIScreenController.Instance.getCurrentPopupName().Equals("GameshotPopup") == false)
		               	{
			                UIScreenController.Instance.switchPopup("GameshotPopup");
			            }
					}
			    }
			    else
			    {
				    // The saved state is written back and cleared before READY_FIRE is set.
				    if (_state != Game.GameState.NONE)
				    {
		                Game.Instance.gameState = _state;
		                _state = Game.GameState.NONE;
				    }
				    
		            Game.Instance.gameState = Game.GameState.READY_FIRE;
		        }

                UIScreenController.Instance.closePopup("CameraPopup");

            }
            
            // get position
            Vector3 pos = GetPointAtTime(_time);
            transform.position = pos;

			Vector3 camTarget = Vector3.Lerp(camSightPos, _target.transform.position, _time);
            transform.LookAt(camTarget);
            
            Vector3 euler = transform.eulerAngles;
            euler.x = 3f;
            transform.eulerAngles = euler;
        }
    }

    /// <summary>
    /// 가까이 접근하는 함수     
    /// </summary>
    public void setApproach(bool autoApproach, bool removeDart, bool isSkip, bool isReset, float delay = 0f)
    {
        // Starts a move toward the target. During a finished game the state is left alone, so
        // nothing is saved for restoring. A positive delay makes the move wait that many seconds
        // first.
        _time = 0f;
        _isReset = isReset;

        _isAutoApproach = autoApproach;
        _isRemoveDart = removeDart;
        
		// 게임 오버 예외
		if (Game.Instance.gameState != Game.GameState.FINISH)
		{
	        _state = Game.Instance.gameState;
            Game.Instance.gameState = Game.GameState.SHOW_PANEL;
		}
		
		approach = true;

		if (delay > 0f)
		{
			_hasDelay = true;
			_delay = delay;
		}

		if (_isRemoveDart)
		{
			_isScoreEffect = true;
		}

		//게임 중일 때 넘어간다면 
		if (Game.Instance.gameMode == Game.GameMode.STAGE || isSkip)
		{
			// In stage mode or when skipping, the approach is dropped and _time is set to -1, so
			// the next Update ends the retreat at once, puts the camera at the start point and
			// runs the end-of-retreat state changes.
			_approach = false;
			_growAway = true;
            _time = -1f;
		}
    }

    IEnumerator setGrowAway()
    {
    	// Waits two scaled seconds, then starts the retreat through the growAway setter.
    	yield return new WaitForSeconds(2f);
        growAway = true;
    }

    public void resetCamInfo(Vector3 camOffset)
    {
    	// Rebuilds the curve: the start is CAM_ORIGIN plus the offset at 3 degrees pitch,
    	// waypoint1 lies 2.64 units along -x from the start, the end point is the target offset by
    	// (-5.5, 0.35, -4), and waypoint2 sits 3.36 units along -z from the end point.
    	_camOffset = camOffset;

		// 초기화
        transform.position = GameInfo.CAM_ORIGIN + _camOffset;
		transform.eulerAngles = new Vector3(3f, 0f, 0f);
		Ray ray = new Ray(transform.position, transform.forward);
		RaycastHit hit;
		// The forward ray's hit point becomes the resting look point; if nothing is hit, the
		// previous camSightPos is kept.
		if (Physics.Raycast(ray, out hit))
		{
			camSightPos = hit.point;
		}
		
        transform.LookAt(camSightPos);

        _startPosition = transform.position;
        _waypoint1 = new Vector3(_startPosition.x - 2.64f, _startPosition.y, _startPosition.z);
        
        // Without a target, the end point and waypoint2 keep their serialized values.
        if (_target != null)
        {
	        _targetPosition = _target.transform.position + new Vector3(
	        	-5.5f, 0.35f, -4f);
	        _waypoint2 = new Vector3(_targetPosition.x, _targetPosition.y, _targetPosition.z
				- 3.36f);
        }
    }

    private Vector3 camSightPos;
    
    private bool _hasDelay;
    private float _delay;
    
    public Vector3 GetPointAtTime(float t)
    {
        // Cubic Bezier over the start, waypoint1, waypoint2 and the target: t 0 returns the start,
        // t 1 the target, and at t 0.5 the weights are 0.125, 0.375, 0.375 and 0.125.
        float u = 1 - t;
        float tt = t * t;

        float uu = u * u;
        float uuu = uu * u;
        float ttt = tt * t;

        Vector3 p = uuu * _startPosition;
        p += 3 * uu * t * _waypoint1;
        p += 3 * u * tt * _waypoint2;
        p += ttt * _targetPosition;
        return p;
    }
}
