/*
 * Slides a panel in from x=510 to x=0 over SLIDE_DURATION each time the popup is enabled, and
 * slides it back out on backKey, closing the popup when the slide ends. Both directions lerp
 * between the same two points, with _time counting up for slide-in and down for slide-out. A
 * slide-out started midway therefore reverses from the current position. Every frame, Update also
 * syncs the sign-in button sprite with PlayerInfo.isSignin.
 */
using UnityEngine;

public class GPlusPopup : UIPopup
{

    #region Public - Member Variable
	// Inspector
    [SerializeField]
    private Transform _slide;
    [SerializeField]
    private UISprite _signinButton;

    // Runtime
	private bool _isSignin { get; set; }

	// Menu
	private float _time;
	private const float SLIDE_DURATION = 0.5f;
    
    // Etc
    private MoveState _state;
	private readonly Vector3 DEFAULT_POSITION = new Vector3(510, 640, 0);

    #endregion

    #region Public - Framework Function

    private void Start()
    {
        // Starting from false means the first Update changes the sprite only if the player is
        // already signed in.
        _isSignin = false;
    }

    public override void backKey()
    {
        setSlideOut();
    }

    private void OnEnable()
    {
        Vector3 pos = DEFAULT_POSITION;
        _slide.localPosition = pos;

        _time = 0.0f;
        _state = MoveState.SLIDE_IN;

        AdmobManager.Instance.hideBanner();
    }

    private void OnDisable()
    {
        // The closing ad call differs from OnEnable: the middle ad is hidden and the banner shown
        // again.
        base.OnDisable();

        _slide.localPosition = DEFAULT_POSITION;
        _state = MoveState.NONE;

        AdmobManager.Instance.hideMiddle();
        AdmobManager.Instance.showBanner();
    }

    private void Update()
    {
        switch (_state)
        {
            default:
            case MoveState.NONE:
                break;
            case MoveState.SLIDE_IN:
                _time += Time.deltaTime;
                if (_time < SLIDE_DURATION)
                {
                    // For example, _time 0.25 gives ratio 0.5 and x = 255.
                    float ratio = _time / SLIDE_DURATION;
                    Vector3 pos = Vector3.Lerp(DEFAULT_POSITION, new Vector3(0, DEFAULT_POSITION.y, 0), ratio);
                    _slide.localPosition = pos;
                }
                else
                {
                    _slide.localPosition = new Vector3(0, DEFAULT_POSITION.y, 0);
                    _time = SLIDE_DURATION;
                    _state = MoveState.NONE;
                }
                break;
            case MoveState.SLIDE_OUT:
                _time -= Time.deltaTime;
                if (_time > 0.0f)
                {
                    // The ratio falls toward 0, so the panel moves back to DEFAULT_POSITION. For
                    // example, _time 0.3 puts it at x = 306.
                    float ratio = _time / SLIDE_DURATION;
                    Vector3 pos = Vector3.Lerp(DEFAULT_POSITION, new Vector3(0, DEFAULT_POSITION.y, 0), ratio);
                    _slide.localPosition = pos;
                }
                else
                {
					_slide.localPosition = DEFAULT_POSITION;
					_time = 0;
					_state = MoveState.NONE;
					// The popup closes only after the panel has fully left.
					UIScreenController.Instance.closePopup(popupName);
                }
                break;
        }

        //----------------------------------------------

        bool isLogin = PlayerInfo.Instance.isSignin;
        // The sprite is reassigned only when the polled sign-in state differs from the cached one.
        if (isLogin != _isSignin)
        {
            string sprite = string.Empty;
            if (isLogin) { sprite = "SingOut"; } else { sprite = "SingIn"; }
            _signinButton.spriteName = sprite;

            _isSignin = isLogin;
        }
    }

    #endregion

    #region Public - Member Function

    public void setSlideOut()
    {
        // Capping _time makes slide-out start from the fully-in point at most.
        if (_time > SLIDE_DURATION)
        {
            _time = SLIDE_DURATION;
        }

        _state = MoveState.SLIDE_OUT;
    }

    #endregion

    private enum MoveState
    { 
        NONE = 0,
        SLIDE_IN,
        SLIDE_OUT = 2,
    }
}
