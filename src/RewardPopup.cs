/*
 * Shows a reward pin sprite chosen by which of the three DART_REWARD_ values the current win count
 * equals. Any other count leaves the sprite as it was. btnNo deactivates the object and closes the
 * popup.
 */
using UnityEngine;

public class RewardPopup : UIPopup
{
    #region Public - Member Variable

    [SerializeField]
    private UISprite _sprite;

    #endregion

    #region Public - Framework Function

    private void OnEnable()
    {
        int winCount = PlayerInfo.Instance.winCount;
        if (winCount == GameInfo.DART_REWARD_1)
        {
            _sprite.spriteName = "Pin1";
        }
        else if (winCount == GameInfo.DART_REWARD_2)
        {
            _sprite.spriteName = "Pin2";
        }
        else if (winCount == GameInfo.DART_REWARD_3)
        {
            _sprite.spriteName = "Pin3";
        }
    }

    #endregion

    #region Private - Member Function

    private void btnNo()
    {
        // The object is deactivated before closePopup is called.
        gameObject.SetActive(false);
        UIScreenController.Instance.closePopup(popupName);
    }

    #endregion
}
