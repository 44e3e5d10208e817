/*
 * Turns Unity touch and mouse input into one stream of touchEvent calls, dividing positions and
 * per-event deltas by the screen size so that 0 to 1 spans the screen on each axis. A lazily
 * created singleton object survives scene loads. When any finger is down, Update reads only the
 * first touch; otherwise it reads the two mouse buttons, remembering the last reported position so
 * each event carries the movement since then. The Escape key is passed to UIScreenController as a
 * back press.
 */
using UnityEngine;


public class InputManager : MonoBehaviour
{
    /// <summary>
    /// Listeners receive the phase, an id that is always 0 here, the normalized position and the
    /// normalized movement since the previously reported position.
    /// </summary>
    public delegate void touchDelegate(TouchPhase phase, int id, float x, float y, float dx, float dy);

    public event touchDelegate touchEvent;

    private static InputManager _instance = null;

    private bool _isClick = false; // 마우스를 한번 눌렀는지.
    private Vector3 _preMousePosition = Vector3.zero; // 마우스 위치 조사용.
    private Vector2 _preTouchPosition = Vector2.zero; // 터치 위치 조사용.

    /// <summary>
    /// Fallback size used for normalizing until Start replaces it with the real screen size.
    /// </summary>
    private float screenWidth = 720f;
    private float screenHeight = 1280f;
    
    public static InputManager Instance
    {
        get
        {
            init();
            return _instance;
        }
    }

    /// <summary>
    /// Creates a persistent object carrying the component when none exists; AddComponent runs Awake
    /// before returning, and Awake is what stores _instance, so the getter can return it right
    /// after.
    /// </summary>
    private static void init()
    {
        if ( _instance == null )
        {
            GameObject obj = new GameObject( "InputManager" );
            DontDestroyOnLoad( obj );
            obj.AddComponent<InputManager>();
        }
    }

    void Awake()
    {
        // A second copy, such as one placed in a scene after the singleton exists, destroys its
        // object so only one instance emits events.
        if ( _instance != null )
        {
            Destroy( this.gameObject );
            return;
        }

        _instance = this;
    }

    void Start()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
    }

    void OnDestroy()
    {
        Destroy( this.gameObject );
    }

	// Update is called once per frame
	void Update ()
    {
        // With no subscribers nothing is read, and that includes the Escape key check at the end.
        if ( touchEvent == null )
        {
            return;
        }
    
        var touchCount = Input.touchCount;
        if (touchCount != 0) // Touch input
        {
            // Only touch 0 is examined, so multi-touch is reduced to the first finger; the
            // Stationary and Canceled phases emit nothing.
            for (var i = 0; i < 1; i++) // Look for an input on the first touch
            {
                var outPosition = Vector2.zero;
                var inPosition = Vector2.zero;
                var delta = Vector2.zero;
                var animDelta = Vector2.zero;
                var touch = Input.GetTouch(i); // Get the touch based on the input
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        outPosition = touch.position;
                        _preTouchPosition = outPosition;
                        // Example: a touch at (360, 640) on a 720x1280 screen is reported as (0.5,
                        // 0.5).
                        inPosition = new Vector2(outPosition.x / screenWidth, outPosition.y / screenHeight);
                        touchEvent(TouchPhase.Began, 0, inPosition.x, inPosition.y, 0, 0);
                        break;

                    case TouchPhase.Moved:
                        outPosition = touch.position;
                        // The delta is measured from the last reported position rather than the
                        // touch start, and the stored position then advances, so each Moved
                        // reports only the new movement.
                        delta = outPosition - _preTouchPosition;
                        inPosition = new Vector2(outPosition.x / screenWidth, outPosition.y / screenHeight);
                        animDelta = new Vector2(delta.x / screenWidth, delta.y / screenHeight);
                        touchEvent(TouchPhase.Moved, 0, inPosition.x, inPosition.y, animDelta.x, animDelta.y);
                        _preTouchPosition = outPosition;
                        break;

                    case TouchPhase.Ended:
                        outPosition = touch.position;
                        delta = outPosition - _preTouchPosition;
                        inPosition = new Vector2(outPosition.x / screenWidth, outPosition.y / screenHeight);
                        animDelta = new Vector2(delta.x / screenWidth, delta.y / screenHeight);
                        touchEvent(TouchPhase.Ended, 0, inPosition.x, inPosition.y, animDelta.x, animDelta.y);
                        _isClick = false;
                        break;
                }
            }
        }
        else // Mouse & keyboard input
        {
            // Buttons 0 and 1 are both checked each frame and share one stored position and one
            // click flag.
            for (var index = 0; index < 2; index++)
            {
                // 마우스 눌렀을 때
                if (Input.GetMouseButtonDown(index))
                {
                    Vector3 outPosition = Input.mousePosition;
                    _preMousePosition = outPosition;
                    Vector2 inPosition = new Vector2(outPosition.x / screenWidth, outPosition.y / screenHeight);
                    touchEvent(TouchPhase.Began, 0, inPosition.x, inPosition.y, 0, 0);
                    _isClick = true;
                }
                // 마우스 땠을 때
                else if (Input.GetMouseButtonUp(index))
                {
                    Vector3 outPosition = Input.mousePosition;
                    // Ended reports the movement since the last Moved or press position, not since
                    // the press.
                    Vector3 delta = outPosition - _preMousePosition;
                    Vector2 inPosition = new Vector2(outPosition.x / screenWidth, outPosition.y / screenHeight);
                    Vector2 animDelta = new Vector2(delta.x / screenWidth, delta.y / screenHeight);
                    touchEvent(TouchPhase.Ended, 0, inPosition.x, inPosition.y, animDelta.x, animDelta.y);
                    _isClick = false;
                }
                // 마우스 누르고 있을 때
                else if (Input.GetMouseButton(index))
                {
                    // Moved is reported only after a press this manager has seen, so a button
                    // already held when input starts produces no drag events.
                    if (_isClick)
                    {
                        Vector3 outPosition = Input.mousePosition;
                        Vector3 delta = outPosition - _preMousePosition;
                        Vector2 inPosition = new Vector2(outPosition.x / screenWidth, outPosition.y / screenHeight);
                        Vector2 animDelta = new Vector2(delta.x / screenWidth, delta.y / screenHeight);
                        touchEvent(TouchPhase.Moved, 0, inPosition.x, inPosition.y, animDelta.x, animDelta.y);
                        _preMousePosition = Input.mousePosition;
                    }
                }
            }
        }

        if ( Input.GetKeyDown( KeyCode.Escape ) )
        {
            UIScreenController.Instance.pressBackkey();
        }
	}
}
