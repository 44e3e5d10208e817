/*
 * Animates one score label and sprite, then destroys its own GameObject: a 0.2 s fade-in, a 0.1 s
 * hold and a 0.5 s fade-out, 0.8 s in all. OnEnable zeroes the alpha and sets the first deadline
 * in _time. Update then steps through the state enum, and each state sets the next deadline from
 * Time.realtimeSinceStartup, so the timing ignores Time.timeScale.
 */
using UnityEngine;

public class ScoreEffect : MonoBehaviour
{
    [SerializeField] private UILabel _label;
    [SerializeField] private UISprite _sprite;

    /// <summary>
    /// Deadline of the current phase, in realtimeSinceStartup seconds.
    /// </summary>
    private float _time;
    private enum state
    {
        ACTION_IN,
        SHOW,
        ACTION_OUT
    }
    
    private const float FADE_IN_DURATION = 0.2f;
    private const float SHOW_DURATION= 0.1f;
    private const float FADE_OUT_DURATION= 0.5f;
    
    /// <summary>
    /// Starts at ACTION_IN as the enum's default value. The int overload of setScore relies on
    /// this, because only the string overload sets the state.
    /// </summary>
    private state _state;

    public void setScore(string score)
    {
        if(_label == null)
            return;
        
        _label.text = score;
        _state = state.ACTION_IN;
    }

    public void setScore(int score)
    {
        if(_label == null)
            return;
        
        _label.text = score.ToString();
    }

    void OnEnable()
    {
        _label.alpha = 0;
        _sprite.alpha = 0;
        _time = Time.realtimeSinceStartup + FADE_IN_DURATION;
    }
    
    // Update is called once per frame
    void Update () 
    {
        if(_state == state.ACTION_IN)
        {
            if(Time.realtimeSinceStartup < _time)
            {
                // Progress is 1 minus the share of FADE_IN_DURATION left, so the fade starts at 0.
                float lerpVal = 1 - (_time - Time.realtimeSinceStartup) / FADE_IN_DURATION;
				// E.g. with 0.05 s left, 1 - 0.05 / 0.2 = 0.75, so the alpha is 0.75; the clamp
				// keeps the value within 0 to 1.
				lerpVal = Mathf.Clamp01(lerpVal);
                float alphaVal = Mathf.Lerp(0, 1, lerpVal);
                
                _label.alpha = alphaVal;
                _sprite.alpha = alphaVal;
            }
            else
            {
                _label.alpha =1;
                _sprite.alpha =1 ;
                _state = state.SHOW;
                _time = Time.realtimeSinceStartup+ SHOW_DURATION;
            }
        }
        else if(_state == state.SHOW)
        {
            if(Time.realtimeSinceStartup >= _time)
            {
                _state = state.ACTION_OUT;
                _time = Time.realtimeSinceStartup + FADE_OUT_DURATION;
            }
        }
        else if(_state == state.ACTION_OUT)
        {
            if(Time.realtimeSinceStartup < _time)
            {
                // Same formula for the 0.5 s fade-out: it starts at 0 and reaches 1 as time runs
                // out.
                float lerpVal = 1 - (_time - Time.realtimeSinceStartup) / FADE_OUT_DURATION;
				lerpVal = Mathf.Clamp01(lerpVal);
                // Lerping from 1 to 0 inverts the progress: with 0.125 s of 0.5 left, progress is
                // 0.75 and the alpha is 0.25.
                float alphaVal = Mathf.Lerp(1, 0, lerpVal);
                
                _label.alpha = alphaVal;
                _sprite.alpha = alphaVal;
            }
            else
            {
                _label.alpha =0;
                _sprite.alpha = 0;
                Destroy(gameObject);
            }
        }
	}
}
