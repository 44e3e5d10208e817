/*
 * Plays a short bar-and-fly animation for a single shot sprite, with a 130-high bar and a 0.8 s
 * drift, then switches to ResultPopup. Update runs it as a state machine whose phases last 0.2 +
 * 0.2 + 0.8 + 0.2 + 0.2 s, about 1.6 s, plus each phase's last-frame overshoot. A touch or the
 * back key jumps straight to FINISH, so the switch happens on the next Update.
 */
using UnityEngine;

public class GameshotPopup : UIPopup
{

    #region Public - Member Variable

    // Inspector
    [SerializeField]
    private UISprite _background;
    [SerializeField]
    private UISprite _shot;

    // Animation (Reset)
    private float _time;
    /// <summary>
    /// The default NONE keeps Update idle until OnEnable sets SCALE_UP.
    /// </summary>
    private State _state;

    // Animation (Variable)
    private Vector3 _bgScale = Vector3.zero;
    private Vector3 _bgScale_small = Vector3.zero;
    private Vector3 _fast_left = Vector3.zero;  // 화면 밖에서 왼쪽
    private Vector3 _fast_right = Vector3.zero; // 화면 밖에서 오른쪽
    private Vector3 _slow_left = new Vector3(-50, 0f, 0f);
    private Vector3 _slow_right = new Vector3(50, 0f, 0f);

    // Animation (Fixed)
    private const float SCALE_DURATION = 0.2f;
    private const float FAST_DURATION = 0.2f;
    private const float SLOW_DURATION = 0.8f;
    #endregion

    #region Public - Framework Function

    private void Awake()
    {
        Vector3 scale_default = _background.transform.localScale;
        // The bar keeps its inspector width and animates its height between 0 and 130.
        _bgScale = new Vector3(scale_default.x, 130, 1.0f);
        _bgScale_small = new Vector3(scale_default.x, 0, 1);
    }

    private void OnEnable()
    {
        InputManager.Instance.touchEvent += this.onTouch;

        Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
        Rect camRect = cam.pixelRect;

        // The off-screen x comes from the camera's right edge plus 280, mirrored for the left. For
        // example, xMax 720 gives ±1000.
        _fast_right.x = camRect.xMax + 280;
        _fast_left.x = -_fast_right.x;

        // The shot and the bar are reset on each enable, so every showing starts from the left
        // edge with a collapsed bar.
        _shot.transform.localPosition = _fast_left;

        _background.transform.localScale = _bgScale_small;

        _time = 0.0f;
        _state = State.SCALE_UP;
    }

    private void OnDisable()
    {
        base.OnDisable();
        InputManager.Instance.touchEvent -= this.onTouch;
    }

    private void Update()
    {
        // _time is zeroed at the end of each phase, so every phase measures its own duration from
        // 0.
        _time += Time.deltaTime;

        switch (_state)
        {
            default:
            case State.NONE:
                break;
            case State.SCALE_UP:
                if (_time < SCALE_DURATION) {
                    // For example, _time 0.05 gives ratio 0.25 and a bar height of 32.5.
                    float ratio = _time / SCALE_DURATION;
                    Vector3 scale = Vector3.Lerp(_bgScale_small, _bgScale, ratio);
                    _background.transform.localScale = scale;
                } else {
                    _background.transform.localScale = _bgScale;
                    _time = 0;
                    _state = State.FAST_IN;
                }
                break;
            case State.FAST_IN :
                if (_time < FAST_DURATION) {
                    float ratio = _time / FAST_DURATION;
                    Vector3 pos = Vector3.Lerp(_fast_left, _slow_left, ratio);
                    _shot.transform.localPosition = pos;
                } else {
                    _shot.transform.localPosition = _slow_left;
                    _time = 0;
                    _state = State.SLOW;
                }
                break;
            case State.SLOW :
                if (_time < SLOW_DURATION)
                {
                    float ratio = _time / SLOW_DURATION;
                    // For example, _time 0.4 gives ratio 0.5 and puts the shot at x = 0.
                    Vector3 pos = Vector3.Lerp(_slow_left, _slow_right, ratio);
                    _shot.transform.localPosition = pos;
                }
                else
                {
                    // The shot snaps to the end point, so a long frame cannot leave it short of x
                    // = 50.
                    _shot.transform.localPosition = _slow_right;
                    _time = 0;
                    _state = State.FAST_OUT;
                }
                break;
            case State.FAST_OUT :
                if (_time < FAST_DURATION)
                {
                    float ratio = _time / FAST_DURATION;
                    Vector3 pos = Vector3.Lerp(_slow_right, _fast_right, ratio);
                    _shot.transform.localPosition = pos;
                }
                else
                {
                    _shot.transform.localPosition = _fast_right;
                    _time = 0;
                    _state = State.SCALE_DOWN;
                }
                break;
            case State.SCALE_DOWN:
                if (_time < SCALE_DURATION) {
                    float ratio = _time / SCALE_DURATION;
                    Vector3 scale = Vector3.Lerp(_bgScale, _bgScale_small, ratio);
                    _background.transform.localScale = scale;
                } else {
                    _background.transform.localScale = _bgScale_small;
                    _time = 0;
                    _state = State.FINISH;
                }
                break;
            case State.FINISH :
                // switchPopup runs once here because the state drops to NONE straight after.
                UIScreenController.Instance.switchPopup("ResultPopup");
                _state = State.NONE;
                break;

        }

    }

    #endregion

    #region Private - Member Function

    private void onTouch(TouchPhase phase, int id, float x, float y, float dx, float dy)
    {
        if (phase == TouchPhase.Began)
        {
            // This only sets FINISH, so the touch takes effect on the next Update and does not
            // switch popups inside the touch callback.
            _state = State.FINISH;
        }
    }

    #endregion

    #region Public - Member Function

    public override void backKey()
    {
        // The back key skips the rest of the animation in the same way a touch does.
        _state = State.FINISH;
    }

    #endregion

    private enum State
    {
        NONE = 0,
        SCALE_UP,
        FAST_IN,
        SLOW,
        FAST_OUT,
        SCALE_DOWN,
        FINISH,
    }
    
}
