using UnityEngine;

public class RewardProgressController : MonoBehaviour {
	[SerializeField]
	private UISlider _progressSlider;

	private void OnEnable()
	{
		// Fills the bar linearly up to the last reward, 200, and clamps there; for example 50
		// gives 0.25.
		int rewardCount = PlayerInfo.Instance.rewardCount;
		float rate = 0.0f;
		if( rewardCount < GameInfo.DART_REWARD_3 ) {
			rate = (float)rewardCount / GameInfo.DART_REWARD_3;
		} else {
			rate = 1.0f;
		}

		_progressSlider.sliderValue = rate;
	}
}
