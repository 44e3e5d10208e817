/*
 * Offers a 30-second chance to continue the game. The progress bar drains on unscaled time, and on
 * timeout the popup switches to ResultPopup. Update polls Game flags each frame: isContinue
 * resumes the game and closes this popup. While the spinner from showWaitProgress is shown, the
 * countdown is paused until isInappCancel hides the spinner again.
 */
using UnityEngine;

public class ContinuePopup : UIPopup
{
    [SerializeField] private UISprite _progress;
    [SerializeField] private UILabel _labelPrice;
    [SerializeField] private GameObject _waitProgressPopup;
    [SerializeField] private GameObject _waitProgress;

    private float _time;
    
    private const float CONTINUE_TIME_LEFT = 30f;
    
    void OnEnable()
    {
        _time = 0;
        _progress.fillAmount = 1f;
        _waitProgressPopup.SetActive(false);
        _labelPrice.text = Game.Instance.inappPrice;
    }
    
    void Update()
    {
        if(Game.Instance.isContinue)
        {
            Game.Instance.isContinue = false;
            Game.Instance.continueGame();
            UIScreenController.Instance.closePopup("ContinuePopup");
            return;
        }

        if(_waitProgressPopup.activeSelf)
        {
            Vector3 angle = _waitProgress.transform.eulerAngles;
            // Spins the wait indicator at 180 degrees per second.
            angle.z -= 180 * Time.deltaTime;
            _waitProgress.transform.eulerAngles = angle;
            
            if(Game.Instance.isInappCancel)
            {
                Game.Instance.isInappCancel = false;
                _waitProgressPopup.SetActive(false);
            }
            
            return;
        }
        
        // Unscaled time keeps the countdown running even when Time.timeScale is 0.
        _time += Time.unscaledDeltaTime;
        
        if(_time >= CONTINUE_TIME_LEFT)
        {
            _progress.fillAmount = 0;
            UIScreenController.Instance.switchPopup("ResultPopup");
        }
        else
        {
            // E.g. after 12 s the bar is (30 - 12) / 30 = 0.6 full.
            _progress.fillAmount = (CONTINUE_TIME_LEFT - _time) / CONTINUE_TIME_LEFT;
        }
    }
    
    
    public void showWaitProgress()
    {
        // Resetting here means that a cancelled purchase restarts the full 30 s.
        _time = 0;
        _waitProgressPopup.SetActive(true);
    }
}
