/*
 * Drives the in-game stage header. init writes the stage number and dart counts and places the two
 * star threshold lines and three star icons along a 338-unit span; it runs on every enable. Update
 * then recomputes the darts left from Game each frame and animates the progress bar toward that
 * fraction.
 */
using UnityEngine;

public class StageUI : MonoBehaviour
{
    [SerializeField]
    private UILabel _stage;
    [SerializeField]
    private UISprite _progress;

    [SerializeField]
    private UISprite _star2_line;
    [SerializeField]
    private UISprite _star3_line;
    [SerializeField]
    private GameObject _star1;
    [SerializeField]
    private GameObject _star2;
    [SerializeField]
    private GameObject _star3;

    [SerializeField]
    private UILabel _maxDart;
    [SerializeField]
    private UILabel _leftDart;

    public void init()
    {
        _stage.text = PlayerInfo.Instance.currentStage.ToString();
        int maxDart = Game.Instance.maxDart;
        int star2 = MissionHandler.Instance.star2limit;
        int star3 = MissionHandler.Instance.star3limit;

        _progress.fillAmount = 1;

        _maxDart.text = maxDart.ToString();
        _leftDart.text = maxDart.ToString();

        // The float cast avoids integer division: star2 10 over maxDart 20 gives 0.5, so the line
        // sits at 169.
        float starPos2 = (float)star2 / maxDart;
        float starX2 = starPos2 * 338.0f;

        Vector3 line2_pos = new Vector3(starX2, -15, 0);
        _star2_line.transform.localPosition = line2_pos;

        float starPos3 = (float)star3 / maxDart;
        float starX3 = starPos3 * 338f;

        Vector3 line3_pos = new Vector3(starX3, -15, 0);
        _star3_line.transform.localPosition = line3_pos;

        // Each star icon sits midway between its bounding positions. With starX2 169 and starX3
        // 135.2, the icons land at 84.5, 152.1 and 236.6.
        float star1_px = starX2 / 2f;
        Vector3 star1_pos = new Vector3(star1_px, 0, 0);

        _star1.transform.localPosition = star1_pos;

        float star2_px = (starX2 + starX3) / 2f;
        Vector3 star2_pos = new Vector3(star2_px, 0, 0);
        _star2.transform.localPosition = star2_pos;

        float star3_px = (338 + starX3) / 2f;
        Vector3 star3_pos = new Vector3(star3_px, 0, 0);
        _star3.transform.localPosition = star3_pos;
    }

    private void OnEnable()
    {
        init();
    }

    private void OnDisable()
    {

    }

    /// <summary>
    /// Sets the bar straight to the remaining fraction, skipping the easing in Update.
    /// </summary>
    public void changeProgress(int throwTime)
    {
        float maxDart = Game.Instance.maxDart;
        float leftDart = maxDart - throwTime;
        _progress.fillAmount = (leftDart / maxDart);
    }

    private void Update()
    {
        float imageFillAmount = _progress.fillAmount;

        int throwCount = Game.Instance.getThrowCount();
        int maxDart = Game.Instance.maxDart;

        int leftDart = maxDart - throwCount;
        _leftDart.text = leftDart.ToString();

        float textFillAmount = (float)leftDart / maxDart;

        // The bar falls by 0.1 per second while it is above the target, so a drop from 1.0 to 0.9
        // takes one second. It jumps at once when the target is equal or higher.
        if (textFillAmount < imageFillAmount)
        {
            imageFillAmount = imageFillAmount - 0.1f * Time.deltaTime;
        }
        else
        {
            imageFillAmount = textFillAmount;
        }
        _progress.fillAmount = imageFillAmount;
    }
}
