/*
 * Plays an intro before a game in five timed phases: a background bar grows vertically, one or two
 * sprites fly in from off-screen, drift across the middle, fly out, and the bar shrinks. Then the
 * popup closes. Update runs the phases as a state machine, and each phase resets _time when it
 * ends. OnEnable picks the sprites from the game mode and type and, in multiplayer, sends the dart
 * type and ready signal. Multiplayer waits after the drift phase until both ready flags are set.
 * OnDisable sets the game to READY_FIRE, clears the ready flags and may push a tutorial popup.
 */
using UnityEngine;

public class GameStartPopup : UIPopup
{
    #region Public - Member Variable

    // Inspector
    [SerializeField]
    private UISprite _background;
    [SerializeField]
    private UISprite _start;
    [SerializeField]
    private UISprite _rule;
    [SerializeField]
    private UISprite _stage_RTC;
    [SerializeField]
    private UISprite _stage_01;

    // Animation (Reset)
    private float _time;
    private State _state = State.SCALE_UP;
    /// <summary>
    /// _sprOne always travels left to right. _sprTwo travels the opposite way and is null when only
    /// one sprite is used.
    /// </summary>
    private UISprite _sprOne;
    private UISprite _sprTwo;

    // Animation (Variable)
    private Vector3 _bgScale = Vector3.zero;
    private Vector3 _bgScale_small = Vector3.zero;
    private Vector3 _fast_left = Vector3.zero;  // 화면 밖에서 왼쪽
    private Vector3 _fast_right = Vector3.zero; // 화면 밖에서 오른쪽
    /// <summary>
    /// The drift phase moves the sprites between x = -50 and x = 50, crossing them near the middle.
    /// </summary>
    private Vector3 _slow_left = new Vector3(-50, 0f, 0f);
    private Vector3 _slow_right = new Vector3(50, 0f, 0f);

    // Animation (Fixed)
    private const float SCALE_DURATION = 0.2f;
    private const float FAST_DURATION = 0.2f;
    private const float SLOW_DURATION = 1.3f;

    #endregion

    #region Public - Framework Function

    private void Awake()
    {
        Vector3 scale_default = _background.transform.localScale;
        // Only the height is animated: the bar grows from 0 to 200 and shrinks back, and its width
        // keeps the inspector value.
        _bgScale = new Vector3(scale_default.x, 200, 1.0f);
        _bgScale_small = new Vector3(scale_default.x, 0, 1);
    }

    private void OnEnable()
    {
        InputManager.Instance.touchEvent += this.onTouch;

        if (Game.Instance.gameMode == Game.GameMode.MULTI)
        {
            SocialManager.Instance.sendDartType();
            SocialManager.Instance.SendReady();
        }

        if (Game.Instance.gameMode == Game.GameMode.STAGE)
        {
            // Stage games show the rule sprite paired with a stage sprite for the zero-one and
            // round-the-clock types. Every other case shows the start sprite alone.
            if (Game.Instance.gameType == Game.GameType.ZERO_ONE_3 || Game.Instance.gameType == Game.GameType.ZERO_ONE_5 || Game.Instance.gameType == Game.GameType.ZERO_ONE_STAGE)
            {
                _start.enabled = false;
                _rule.enabled = true;
                _stage_RTC.enabled = false;
                _stage_01.enabled = true;
                _sprOne = _rule;
                _sprTwo = _stage_01;
            }
            else if (Game.Instance.gameType == Game.GameType.ROUND_THE_CLOCK)
            {
                _start.enabled = false;
                _rule.enabled = true;
                _stage_RTC.enabled = true;
                _stage_01.enabled = false;
                _sprOne = _rule;
                _sprTwo = _stage_RTC;
            }
            else
            {
                _start.enabled = true;
                _rule.enabled = false;
                _stage_RTC.enabled = false;
                _stage_01.enabled = false;
                _sprOne = _start;
                _sprTwo = null;
            }
        }
        else
        {
            _start.enabled = true;
            _rule.enabled = false;
            _stage_RTC.enabled = false;
            _stage_01.enabled = false;
            _sprOne = _start;
            _sprTwo = null;
        }

        // Reset (Variable)
        Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
        Rect camRect = cam.pixelRect;

        // The off-screen x is the camera rect's right edge plus 280, mirrored for the left. For
        // example, xMax 720 gives ±1000.
        _fast_right.x = camRect.xMax + 280;
        _fast_left.x = -_fast_right.x;

        // Positions and the bar are reset on every enable, so each showing starts from off-screen
        // with a collapsed bar.
        _sprOne.transform.localPosition = _fast_left;
        if (_sprTwo != null)
        {
            _sprTwo.transform.localPosition = _fast_right;
        }

        _background.transform.localScale = _bgScale_small;

        // Reset (Fixed)
        _time = 0.0f;
        _state = State.SCALE_UP;
    }

    private void OnDisable()
    {
        base.OnDisable();
        InputManager.Instance.touchEvent -= this.onTouch;

        if (Game.Instance != null)
        {
            // READY_FIRE is set, and the ready flags cleared, however the popup closed, whether by
            // finishing or by being skipped.
            Game.Instance.gameState = Game.GameState.READY_FIRE;
        }

        SocialManager.Instance.isSendReady = false;
        SocialManager.Instance.isRecvReady = false;

        // Nothing else to do while the scene is torn down and the game is already gone.
        if (Game.Instance == null)
        {
            return;
        }

        bool showTutorial = false;

        // The stage tutorial is shown on stage 1, and isShowStageTutorial is cleared at the same
        // time.
        if (Game.Instance.gameMode == Game.GameMode.STAGE && PlayerInfo.Instance.currentStage == 1)
        {
            showTutorial = true;
            PlayerInfo.Instance.isShowStageTutorial = false;
        }

        bool isClassicMode =
            Game.Instance.gameMode == Game.GameMode.SINGLE ||
            Game.Instance.gameMode == Game.GameMode.DUAL;

        // The classic tutorial applies to SINGLE and DUAL while isShowClassicTutorial is still
        // false.
        if (PlayerInfo.Instance.isShowClassicTutorial == false && isClassicMode)
        {
            showTutorial = true;
        }

        if (showTutorial)
        {
            UIScreenController.Instance.pushPopup("TutorialGuidePopup");
        }
    }

    private void Update()
    {
        // Multiplayer stops in NONE after SLOW and resumes at FAST_OUT, from its start, only once
        // both sides are ready.
        if (Game.Instance.gameMode == Game.GameMode.MULTI)
        {
            if (_state == State.NONE)
            {
                if (SocialManager.Instance.isSendReady && SocialManager.Instance.isRecvReady)
                {
                    SocialManager.Instance.isSendReady = false;
                    SocialManager.Instance.isRecvReady = false;
                    _time = 0;
                    _state = State.FAST_OUT;
                }
            }
        }

        // The timer advances after the multiplayer resume check, so FAST_OUT begins with one
        // frame's delta already counted.
        _time += Time.deltaTime;

        switch (_state)
        {
            default:
            case State.NONE:
                break;
            // Each phase lerps by _time / duration, then snaps to its end value, zeroes _time and
            // moves on. For example, SCALE_UP at _time 0.1 gives ratio 0.5 and a bar height of
            // 100.
            case State.SCALE_UP:
                if (_time < SCALE_DURATION) {
                    float ratio = _time / SCALE_DURATION;
                    Vector3 scale = Vector3.Lerp(_bgScale_small, _bgScale, ratio);
                    _background.transform.localScale = scale;
                } else {
                    _background.transform.localScale = _bgScale;
                    _time = 0;
                    _state = State.FAST_IN;
                }
                break;
            // The sprites enter from the off-screen edges to the drift start points: _sprOne from
            // the left, _sprTwo from the right.
            case State.FAST_IN :
                if (_time < FAST_DURATION) {
                    float ratio = _time / FAST_DURATION;
                    Vector3 pos = Vector3.Lerp(_fast_left, _slow_left, ratio);
                    _sprOne.transform.localPosition = pos;

                    if (_sprTwo != null)
                    {
                        pos = Vector3.Lerp(_fast_right, _slow_right, ratio);
                        _sprTwo.transform.localPosition = pos;
                    }
                } 
                else {
                    _sprOne.transform.localPosition = _slow_left;
                    if (_sprTwo != null)
                    {
                        _sprTwo.transform.localPosition = _slow_right;
                    }

                    _time = 0;
                    _state = State.SLOW;
                }
                break;
            // Over 1.3 s, _sprOne drifts from -50 to 50 while _sprTwo drifts from 50 to -50.
            case State.SLOW:
                if (_time < SLOW_DURATION)
                {
                    float ratio = _time / SLOW_DURATION;
                    Vector3 pos = Vector3.Lerp(_slow_left, _slow_right, ratio);
                    _sprOne.transform.localPosition = pos;

                    if (_sprTwo != null)
                    {
                        pos = Vector3.Lerp(_slow_right, _slow_left, ratio);
                        _sprTwo.transform.localPosition = pos;
                    }
                }
                else
                {
                    _sprOne.transform.localPosition = _slow_right;
                    if (_sprTwo != null)
                    {
                        _sprTwo.transform.localPosition = _slow_left;
                    }

                    // Multiplayer parks in NONE without resetting _time; the resume check at the
                    // top of Update zeroes it.
                    if (Game.Instance.gameMode != Game.GameMode.MULTI)
                    {
                        _time = 0;
                        _state = State.FAST_OUT;
                    }
                    else
                    {
                        _state = State.NONE;
                    }
                }
                break;
            // _sprOne leaves to the right and _sprTwo to the left, so each exits on the side
            // opposite where it entered.
            case State.FAST_OUT :
                if (_time < FAST_DURATION)
                {
                    float ratio = _time / FAST_DURATION;
                    Vector3 pos = Vector3.Lerp(_slow_right, _fast_right, ratio);
                    _sprOne.transform.localPosition = pos;

                    if (_sprTwo != null)
                    {
                        pos = Vector3.Lerp(_slow_left, _fast_left, ratio);
                        _sprTwo.transform.localPosition = pos;
                    }
                }
                else
                {
                    _sprOne.transform.localPosition = _fast_right;
                    if (_sprTwo != null)
                    {
                        _sprTwo.transform.localPosition = _fast_left;
                    }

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
            // Because skipPopup sets NONE, FINISH closes the popup only once.
            case State.FINISH :
                skipPopup();
                break;

        }
    }

    #endregion

    #region Private - Member Function

    /// <summary>
    /// Touch and back skip through here as well, so the OnDisable bookkeeping runs whether the
    /// animation finished or was cut short.
    /// </summary>
    private void skipPopup() {
        UIScreenController.Instance.closePopup(popupName);
        _state = State.NONE;
    }

    private void onTouch(TouchPhase phase, int id, float x, float y, float dx, float dy)
    {
        // In multiplayer, neither touch nor back skips the intro; it ends only through the
        // animation after both sides are ready.
        if (Game.Instance.gameMode == Game.GameMode.MULTI) { return; }

        if (phase == TouchPhase.Began)
        {
            skipPopup(); 
        }
    }

    #endregion

    #region Public - Member Function

    public override void backKey()
    {
        if (Game.Instance.gameMode == Game.GameMode.MULTI) { return; }

        skipPopup();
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
