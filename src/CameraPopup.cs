/*
 * Shows a score readout that the main camera's CameraMove drives. When enabled, it hooks setAlpha
 * and setScore into CameraMove's delegates, and when disabled it unhooks them. Neither step
 * happens in ROUND_THE_CLOCK games. A click or the back key sets CameraMove.growAway, unless
 * CameraMove is still approaching.
 */
using UnityEngine;

public class CameraPopup : UIPopup
{
    [SerializeField] private UILabel _scoreLabel;
    [SerializeField] private UISprite _pointSprite;
	[SerializeField] private UILabel _specialLabel;
    [SerializeField] private UISprite _sprite;


    void OnEnable()
    {
        if(Game.Instance.gameType == Game.GameType.ROUND_THE_CLOCK)
        return;

        CameraMove cameraMove = Camera.main.GetComponent<CameraMove>();
        if(cameraMove == null)
            return;
        
        cameraMove.alphaCon += new CameraMove.AlphaControl(setAlpha);
        cameraMove.setScore += new CameraMove.SetScore(setScore);
    }

    public override void backKey()
    {
        OnClick();
    }
    
    void OnDisable()
    {
        base.OnDisable();

        if(Game.Instance.gameType == Game.GameType.ROUND_THE_CLOCK)
        return;

        // Hiding every readout here keeps the next showing blank until setScore picks one of them.
        _pointSprite.enabled = false;
        _scoreLabel.enabled = false;
        _specialLabel.enabled = false;

        CameraMove cameraMove = Camera.main.GetComponent<CameraMove>();
        if(cameraMove == null)
            return;

        // Removing a freshly built delegate works because delegates compare by target and method.
        // The early returns above mirror OnEnable's, so every add has its matching remove.
        cameraMove.alphaCon -= new CameraMove.AlphaControl(setAlpha);
        cameraMove.setScore -= new CameraMove.SetScore(setScore);
    }
    
    void OnClick()
    {
        CameraMove cameraMove = Camera.main.GetComponent<CameraMove>();
        if(cameraMove.approach)
            return;

        cameraMove.growAway = true;
    }

    /// <summary>
    /// _pointSprite is not faded here; only setScore decides whether it shows.
    /// </summary>
    public void setAlpha(float alpha)
    {
        _sprite.alpha = alpha;
        
        _scoreLabel.alpha = alpha;
		_specialLabel.alpha = alpha;
    }
    
    public void setScore(int score)
    {
		// Exactly one readout shows: -1 puts "B" in the special label, 0 puts "M" there, and any
		// other value, e.g. 20, shows "20" in the score label beside the point sprite.
		if (score == -1) {
			_pointSprite.enabled = false;
			_scoreLabel.enabled = false;
			_specialLabel.enabled = true;

			_specialLabel.text = "B";
		} else if (score == 0) {
			_pointSprite.enabled = false;
			_scoreLabel.enabled = false;
			_specialLabel.enabled = true;

			_specialLabel.text = "M";
		} else {
			_specialLabel.enabled = false;
			_scoreLabel.enabled = true;
			_pointSprite.enabled = true;

			_scoreLabel.text = score.ToString ();
		}
    }
}
