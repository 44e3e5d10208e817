 /*
  * Plays a camera intro in realtime. MOVE_IN follows a path through the waypoints for 2 s while
  * the look point slides between two targets. ZOOM_IN narrows the field of view from 50 to 16 and
  * rotates to a 3 degree pitch over 2 s. FINISH then calls finishIntro once and settles in NONE,
  * and a touch or the back key jumps straight to FINISH.
  */
 using UnityEngine;
 
public class IntroCam : MonoBehaviour
{
	private enum IntroState
	{
		NONE,
		MOVE_IN,
		ZOOM_IN,
		FINISH
	}
	
	private IntroState _state;
	private float _time;
	
	[SerializeField]
	private Vector3[] _waypoint;

	[SerializeField]
    private Vector3[] _lookTarget = new Vector3[2];
	
	private const float MOVE_DURATION = 2f;
	private const float ZOOM_DURATION = 2f;
	
	private readonly Vector3 CAM_ROTATE = new Vector3(3f, 0f, 0f);
	private const float FOV_MIN = 16f;
	private const float FOV_MAX = 50f;
	
	private Vector3 _rotateStart = Vector3.zero;

	[SerializeField]
	private Camera _cam;
	
	
	/// <summary>
	/// Subscribes to touches before the skip check, so finishIntro, which unsubscribes, is reached
	/// on both paths; skipping goes straight to FINISH for the next Update.
	/// </summary>
	public void startIntro(bool isSkip)
	{
		UIScreenController.Instance.closeAllPopup();
		
	    InputManager.Instance.touchEvent += onTouch;
	    
	    if (isSkip)
	    {
	        _state = IntroState.FINISH;
	        return;
	    }
	    
		_state = IntroState.MOVE_IN;
		_time = Time.realtimeSinceStartup + MOVE_DURATION;
		
		_cam.fieldOfView = FOV_MAX;
		_cam.enabled = true;
	}
	
	void Update()
	{
	    float currentTime = Time.realtimeSinceStartup;
	    if (_state == IntroState.MOVE_IN)
	    {
	        if (_time > currentTime)
	        {
	            // Progress runs from 0 to 1 as the deadline nears; with 0.5 s left of 2, val is
	            // 0.75.
	            float val = 1f - (_time - currentTime) / MOVE_DURATION;
	            Vector3 pos = Bezier.GetPosition(_waypoint, _waypoint.Length - 1, val);
	            transform.position = pos;
	            
				Vector3 target = Vector3.Lerp(_lookTarget[0], _lookTarget[1], val);
	            transform.LookAt(target);
	        }
	        else
	        {
	            Vector3 pos = _waypoint[_waypoint.Length - 1];
	            transform.position = pos;
	            transform.LookAt(_lookTarget[1]);
	            
				// The angles after the final LookAt are captured so the zoom rotates smoothly from
				// them to CAM_ROTATE.
				_rotateStart = _cam.transform.localEulerAngles;
	            
	            _state = IntroState.ZOOM_IN;
	            _time = currentTime + ZOOM_DURATION;
	        }
	    }
	    else if (_state == IntroState.ZOOM_IN)
	    {
	        if (_time > currentTime)
	        {
	            float val = 1f - (_time - currentTime) / ZOOM_DURATION;
	            float fov = Mathf.Lerp(FOV_MAX, FOV_MIN, val);
	            _cam.fieldOfView = fov;
	            
	            Vector3 angle = Vector3.Lerp(_rotateStart, CAM_ROTATE, val);
	            _cam.transform.localEulerAngles = angle;
	        }
	        else
	        {
	            _cam.fieldOfView = FOV_MIN;
	            _cam.transform.localEulerAngles = CAM_ROTATE;
	            _state = IntroState.FINISH;
	        }
	    }
	    else if (_state == IntroState.FINISH)
	    {
	    	// Runs once, because the state then becomes NONE.
	    	finishIntro();
	        _state = IntroState.NONE;
	    }
	}
	
	private void onTouch(TouchPhase phase, int id, float x, float y, float dx, float dy)
	{
	    if (phase == TouchPhase.Began)
	    {
	        // Touches after the intro has ended are ignored, so finishIntro cannot run twice.
	        if (_state != IntroState.NONE)
	        {
                _state = IntroState.FINISH;
	        }
	    }
	}
	
	private void finishIntro()
	{
		InputManager.Instance.touchEvent -= onTouch;
		
		_cam.enabled = false;
		UIScreenController.Instance.pushPopup("GameStartPopup");
	}
	
	public bool backKey()
	{
	    // Returns true when the key was used to skip a running intro, and false once it has ended
	    // or is already ending.
	    if (_state != IntroState.NONE
	    && _state != IntroState.FINISH)
	    {
	        _state = IntroState.FINISH;
	        return true;
	    }
	    
	    return false;
	}
}
