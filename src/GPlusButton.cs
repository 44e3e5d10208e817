using UnityEngine;

/// <summary>
/// Sign-in panel buttons: sign in or out, and the Play Games achievements and leaderboards.
/// </summary>
public class GPlusButton : MonoBehaviour
{
	private enum gplusBtn
	{
		NONE,
		SIGNIN,
		ACHIEVEMENT,
		LEADERBOARD,
	}

	[SerializeField]
	private gplusBtn _btnType;

	void OnClick()
	{
		switch (_btnType)
		{
			case gplusBtn.SIGNIN:
				if (PlayerInfo.Instance.isSignin)
					SocialManager.Instance.SignOut();
				else
					SocialManager.Instance.SignIn();
				break;
			case gplusBtn.ACHIEVEMENT:
				SocialManager.Instance.ShowAchievements();
				break;
			case gplusBtn.LEADERBOARD:
				SocialManager.Instance.ShowLeaderboards();
				break;
		}
	}
}
