/*
 * Spawns floating score text where the last dart landed and passes target highlighting on to
 * TargetEffectController. Start must run before scoreEffect, because it measures the screen in the
 * NGUI units used to place each effect.
 */
using UnityEngine;

public class EffectCenter : MonoBehaviour
{
    [SerializeField] private UIRoot _root;
    [SerializeField] private GameObject _2dEffect;
    [SerializeField] private GameObject _scoreEffect;
    [SerializeField] private TargetEffectController _targetEffect;
    
    private Rect _screen;
	// Use this for initialization
	void Start () 
    {
        // Pixel size adjustment converts screen pixels into UIRoot units.
        float pixelSizeAdjustment = UIRoot.GetPixelSizeAdjustment(gameObject);
        float screenWidth = Screen.width * pixelSizeAdjustment;
        float screenHeight = Screen.height * pixelSizeAdjustment;
        _screen = new Rect(0,0,screenWidth, screenHeight);
	}

    public void scoreEffect(int score)
    {
        Vector3 pos = Game.Instance.lastDartPos;
        pos = Camera.main.WorldToViewportPoint(pos);
        // Viewport coordinates run from 0 to 1, so e.g. (0.5, 0.25) on a 720 x 1280 unit screen
        // becomes (360, 320) in _2dEffect's local space.
        pos = new Vector3(_screen.width * pos.x, _screen.height * pos.y, 0);
        
        GameObject effect = NGUITools.AddChild(_2dEffect, _scoreEffect);
        
        effect.transform.localPosition = pos;

		// Negative codes become letters: -3 shows "H", -2 "M" and -1 "B". Zero and positive scores
		// show as numbers.
		if (score == -3) {
			effect.GetComponent<ScoreEffect>().setScore("H");	
		} else if (score == -2) {
			effect.GetComponent<ScoreEffect>().setScore("M");	
		} else if (score == -1) {
			effect.GetComponent<ScoreEffect>().setScore("B");	
		} else {
        	effect.GetComponent<ScoreEffect>().setScore(score);
		}
    }

    public void targetEffect(int boardType, bool isEffect)
    {
        _targetEffect.setEffect(boardType, isEffect);
    }
}
