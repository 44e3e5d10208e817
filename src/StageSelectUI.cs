/*
 * Shows a vertically scrolling stage list using a fixed set of button rows that are recycled. The
 * slide transform moves within about one row height, and each time it crosses a row boundary the
 * scroll index shifts and every row is rebound to a new index. Drags arrive from InputManager's
 * touch event, which is subscribed on enable and removed on disable. After release, Update keeps
 * applying a decaying spring value. Enabling also starts the list at the row holding the player's
 * cleared stage and shows the star totals.
 */
using UnityEngine;

public class StageSelectUI : UIScreen
{
    [SerializeField]
    private UILabel _now;
    [SerializeField]
    private UILabel _total;
    [SerializeField]
    private float _bottomPadding;
    [SerializeField]
    private float _topPadding;
    private bool _isTouching;
    [SerializeField]
    private int _maxIndex;
    [SerializeField]
    private int _maxIndexPadding;
    [SerializeField]
    private float _buttonSetHeight;
    [SerializeField]
    private Transform _slide;
    [SerializeField]
    private StageBtnDataController[] _buttonSet;
    private float _springValue;
    [SerializeField]
    private int _scrollIndex;
    private bool _scrollAble = true;
    [SerializeField]
    private BoxCollider _bottomBGCollider;
    [SerializeField]
    private UISprite _bottomBG;

    private void OnEnable()
    {
        float fotherside = UISafeareaWithNGUI.scaledResolution.y / UISafeareaWithNGUI.screenScale.y * 0.25f - (UISafeareaWithNGUI.scaledResolution.y / UISafeareaWithNGUI.screenScale.y - UISafeareaWithNGUI.scaledResolution.y) * 0.5f;
        // Lowest slide position allowed at the last index. With scaledResolution.y 1280,
        // screenScale.y 1 (so fotherside is 320) and 5 rows of 200, it is 1280 - 1000 - 320 + 70 =
        // 30.
        _maxIndexPadding = (int)(UISafeareaWithNGUI.scaledResolution.y - _buttonSet.Length * _buttonSetHeight - fotherside + 70);

        // Fraction of height below the safe area. The same (1 - screenScale.y) * 0.5 value bounds
        // the no-scroll band in onTouch.
        float fHeight = (1f - UISafeareaWithNGUI.screenScale.y) * 0.5f;
        _bottomBG.fillAmount = fHeight;

        _bottomBGCollider.size = new Vector3(1f, fHeight, 0f);
        // With fHeight 0.05 the center is -0.475, so the collider spans -0.5 to -0.45 at the
        // bottom of a unit box.
        _bottomBGCollider.center = new Vector3(0f, -.5f + fHeight * 0.5f, -4.25f);

        Game.Instance.setCameraOffset(Vector3.zero);
        _slide.transform.localPosition = Vector3.zero;
        _springValue = 0;
        // Integer division gives the row holding the cleared stage, at six stages per row;
        // clearStage 13 gives row 2.
        _scrollIndex = (PlayerInfo.Instance.clearStage / 6);

        if (_scrollIndex > _maxIndex)
        {
            // The excess rows become a negative offset: clearStage 600 with _maxIndex 95 gives -5
            // rows. scrollMove applies it without setting the spring, so nothing drifts
            // afterwards.
            float tempY = (_maxIndex - _scrollIndex) * _buttonSetHeight;
            _scrollIndex = _maxIndex;
            scrollMove(tempY, false);
        }

        if (_scrollIndex < 0)
        {
            _scrollIndex = 0;
        }

        resetIndex();

        _now.text = PlayerInfo.Instance.totalStar.ToString();
        // Maximum star count: 3 stars on each of the 600 stages, 1800.
        _total.text = (3 * GameInfo.MAX_STAGE).ToString();

        // Subscribing here and removing in OnDisable keeps one handler per enable cycle.
        InputManager.Instance.touchEvent += onTouch;

        SocialManager.Instance.sendScreenName("SCREEN_STAGE_LEVEL_SELECT");
    }

    private void OnDisable()
    {
        InputManager.Instance.touchEvent -= onTouch;
    }

    private void onTouch(TouchPhase phase, int id, float x, float y, float dx, float dy)
    {
        switch (phase)
        {
            case TouchPhase.Began:
                _isTouching = true;
                // A touch that begins in the top quarter or in the bottom band turns scrolling off
                // until Ended, even if the finger later moves.
                if (y > 0.75f)
                {
                    _scrollAble = false;
                    return;
                }
                else if (y < (1f - UISafeareaWithNGUI.screenScale.y) * 0.5f)
                {
                    _scrollAble = false;
                    return;
                }
                break;
            case TouchPhase.Ended:
                // Ended returns before scrolling, so the spring keeps the delta from the last
                // move.
                _scrollAble = true;
                _isTouching = false;
                return;
        }

        if (_scrollAble)
        {
            // The delta is scaled by the UI root's active height; dy 0.01 at height 1280 moves
            // 12.8 units.
            scrollMove(dy * NGUITools.GetRoot(gameObject).GetComponent<UIRoot>().activeHeight);
        }
    }

    public override void backKey()
    {
        UIScreenController.Instance.pushScreen(UIScreens.MAIN_UI);
    }

    /// <summary>
    /// The spring runs only while no touch is held. It runs once per frame with no deltaTime, so
    /// its duration depends on frame rate.
    /// </summary>
    private void Update()
    {
        if (_isTouching)
        {
            return;
        }
        else if (_springValue == 0f)
        {
            return;
        }
        else
        {
            scrollMove(_springValue);
        }
    }


    /// <summary>
    /// Adds dy to the slide and loops so that one large move can cross several rows. With
    /// _bottomPadding 0, row height 200 and dy -450, the position goes -450, -250, then -50, and
    /// the index rises by two. At index 0 the position clamps to _bottomPadding; at _maxIndex it
    /// clamps to _maxIndexPadding.
    /// </summary>
    private void scrollMove(float dy, bool isSpring = true)
    {
        Vector3 pos = _slide.localPosition;
        pos.y += dy;

        bool isIndex = false;
        bool loop = true;

        do
        {
            if (pos.y > _bottomPadding)
            {
                if (_scrollIndex > 0)
                {
                    pos.y -= _buttonSetHeight;
                    _scrollIndex--;
                    isIndex = true;
                }
                else
                {
                    // The loop runs once more and then stops, since the clamped value no longer
                    // exceeds _bottomPadding.
                    pos.y = _bottomPadding;
                }
            }
            else if (pos.y < _bottomPadding - _buttonSetHeight)
            {
                if (_scrollIndex < _maxIndex)
                {
                    pos.y += _buttonSetHeight;
                    _scrollIndex++;
                    isIndex = true;
                }
                else
                {
                    if (pos.y < _maxIndexPadding)
                    {
                        pos.y = _maxIndexPadding;
                        loop = false;
                    }
                    else
                    {
                        loop = false;
                    }
                }
            }
            else
            {
                if (_scrollIndex >= _maxIndex)
                {
                    if (pos.y < _maxIndexPadding)
                    {
                        pos.y = _maxIndexPadding;
                    }
                }
                loop = false;
            }
        } while (loop);

        // Rows are rebound only when the index changed, not on every small move.
        if (isIndex)
        {
            resetIndex();
        }

        _slide.localPosition = pos;

        if (isSpring)
        {
            // Each call stores 90 percent of its delta, so Update repeats the move with geometric
            // shrinkage (10, 9, 8.1 and so on) until the float rounds to zero.
            _springValue = dy * 0.9f;
        }
    }

    /// <summary>
    /// Clamps the index to the range 0 to _maxIndex and gives row i the index _scrollIndex + i, so
    /// the rows show consecutive entries.
    /// </summary>
    private void resetIndex()
    {
        if (_scrollIndex > _maxIndex)
        {
            _scrollIndex = _maxIndex;
        }
        if (_scrollIndex < 0)
        {
            _scrollIndex = 0;
        }
        for (int i = 0; i < _buttonSet.Length; i++)
        {
            _buttonSet[i].setScrollIndex(_scrollIndex + i);
        }
    }
}
