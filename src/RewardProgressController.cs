using UnityEngine;

public class RewardProgressController : MonoBehaviour {
	[SerializeField]
	private UISlider _progressSlider;

	private void OnEnable()
	{
		// Fills the bar linearly up to 200 and clamps there; for example 50 gives 0.25.
		int rewardCount = PlayerInfo.Instance.rewardCount;
		float rate = 0.0f;
		if( rewardCount < 200 ) {
			rate = rewardCount / 200.0f;
		} else {
			rate = 1.0f;
		}

		_progressSlider.sliderValue = rate;
	}
}
