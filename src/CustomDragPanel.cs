/*
 * Scrolls a fixed set of stage buttons without letting the panel travel far. Whenever the drag
 * passes whole steps of scrollOffset, it shifts the panel back and moves clipRange the opposite
 * way, then gives each button a new scroll index. The starting index is PlayerInfo.clearStage
 * divided by the button count, capped at 94 and stored negated in _index. LateUpdate keeps
 * adjusting _index as the player drags.
 */
using UnityEngine;


[ExecuteInEditMode]
public class CustomDragPanel : UIDraggablePanel
{

    private int _index=0;
    private UIPanel _panel;

	[SerializeField] private StageBtnDataController [] _btnSet;

	[SerializeField] private int scrollOffset = 100;

    private const float SCROLL_UPPER_BOUND = 94f;

    Vector3 _position = Vector3.zero;

    void Start () 
    {
        base.Start();
        
        _panel = gameObject.GetComponent<UIPanel>();
		int maxStage = PlayerInfo.Instance.clearStage;
		// E.g. clearStage 300 with 3 buttons gives 100, which is over the cap of 94. The panel
		// therefore moves down 6 * scrollOffset (600 at the default 100), and the index becomes
		// 94.
		int standard = maxStage / _btnSet.Length;
		
		int upperBound = Mathf.CeilToInt(SCROLL_UPPER_BOUND);
		if(standard > upperBound)
		{
			int gap = standard - upperBound;
			float dist = gap * scrollOffset;
			
            _position = transform.localPosition;
            _position.y -= dist;
            transform.localPosition = _position;
            
            Vector4 clipRange = _panel.clipRange;
            clipRange.y += dist;
			_panel.clipRange = clipRange;
			standard = upperBound;
		}
        
        // Indexes are negative; button i gets _index - i, e.g. -94, -95, -96.
        standard = -standard;

        _position = transform.localPosition;
        
        _index = standard;
        for(int i=0; i<_btnSet.Length; i++)
        {
            _btnSet[i].setScrollIndex(_index- i);
        }
	}

    protected override void OnEnable()
    {
        base.OnEnable();

        _panel = gameObject.GetComponent<UIPanel>();
		int maxStage = PlayerInfo.Instance.clearStage;
		int standard = maxStage / _btnSet.Length;
        int upperBound = Mathf.CeilToInt(SCROLL_UPPER_BOUND);
		if(standard > upperBound)
		{
			int gap = standard - upperBound;
			float dist = gap * scrollOffset;
			
            _position = transform.localPosition;
            _position.y -= dist;
            transform.localPosition = _position;
            
            Vector4 clipRange = _panel.clipRange;
            clipRange.y += dist;
			_panel.clipRange = clipRange;
			standard = upperBound;
		}
        
        standard = -standard;

        _position = transform.localPosition;
        
        _index = standard;


        // Unlike Start, OnEnable also puts the panel back at y = 0 and moves clipRange.y by the
        // old y, so position and clip change by opposite amounts like the other shifts here.
        float originalY = _position.y;
        _position.y = 0;
        transform.localPosition = _position;
        Vector4 clipRangeSub = _panel.clipRange;
        clipRangeSub.y += originalY;
        _panel.clipRange = clipRangeSub;



        for(int i=0; i<_btnSet.Length; i++)
        {
            _btnSet[i].setScrollIndex(_index- i);
        }
    }

    void LateUpdate()
    {
        base.LateUpdate();
        _position = transform.localPosition;
        // The cast truncates toward zero: with offset 100, y = -250 gives -2 and y = 130 gives 1.
        int diff = (int)(_position.y / scrollOffset);
        
        Vector4 clipRange = _panel.clipRange;
        int upperBound = Mathf.CeilToInt(SCROLL_UPPER_BOUND);
        // This case handles a drag past two steps down. The loop runs -(diff + 1) times, e.g. diff
        // -2 moves y from -250 to -150 and lowers _index by 1. Once _index reaches -94, this case
        // no longer applies.
        if(_index > -upperBound && diff < -1)
        {
            for(int i=0; i> diff+1; i--)
            {
                _position.y += scrollOffset;
                clipRange.y -= scrollOffset;
            }
            
            _index += diff + 1;
            for(int i=0; i<_btnSet.Length; i++)
            {
                _btnSet[i].setScrollIndex(_index - i);
            }
        }
        else if(_index < 0 && _position.y > 0 && diff >= 0)
        {
            for(int i=0; i<diff+1; i++)
            {
                _position.y -= scrollOffset;
                clipRange.y += scrollOffset;
            }
            _index += diff + 1;
            for(int i=0; i<_btnSet.Length; i++)
            {
                _btnSet[i].setScrollIndex(_index - i);
            }
        }

        // Written back every frame; when neither case applied, the values are unchanged.
        transform.localPosition = _position;
        _panel.clipRange = clipRange;
    }
}
