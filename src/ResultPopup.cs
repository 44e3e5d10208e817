/*
 * On enable, plays the win or lose sound, updates multiplayer win and loss counts with reward or
 * review prompts, and activates the result panels for the game mode and type. OnDisable turns the
 * per-type panels off again, so the next showing starts with only the panels chosen then. backKey
 * leaves for the MainUI screen.
 */
using UnityEngine;

public class ResultPopup : UIPopup {

	#region public - member variable

	[SerializeField]
	private GameObject _stageSet_win;
	[SerializeField]
	private GameObject _stageSet_lose;
	[SerializeField]
	private GameObject _normalSet;

	public GameObject _zeroOne;
	public GameObject _criket;
	public GameObject _countUp;
	public GameObject _RTC;
	public GameObject _harfIt;
	public GameObject _stage;
	public GameObject _rewardProgress;
	
	#endregion
	
	#region public - member function
	
	public override void backKey() {
		// dontShowPause is set before MainUI is pushed and the popup is closed.
		Game.Instance.dontShowPause = true;
		UIScreenController.Instance.pushScreen("MainUI", true);
		UIScreenController.Instance.closePopup("ResultPopup");   
	} 
	#endregion
	
	#region private - member function

	void OnEnable() {
		Game.Instance.setBoardAction(1, 0, 0);
		
		// Dual mode always plays the win sound; other modes play it unless isWin is LOSE.
		if(Game.Instance.isWin != GameInfo.LOSE || Game.Instance.gameMode == Game.GameMode.DUAL){
			SoundManager.Instance.playSound(SoundID.WIN);
		}else{
			SoundManager.Instance.playSound(SoundID.LOSE);
		}
		
		
		
		
		if (Game.Instance.gameMode == Game.GameMode.MULTI) {
			if(Game.Instance.isWin == GameInfo.WIN){
				SocialManager.Instance.SendGameClear();
				// In multiplayer, each win increments winCount and rewardCount together.
				PlayerInfo.Instance.winCount++;
				PlayerInfo.Instance.rewardCount++;
				
				// Reward badge popups appear only when the count reaches exactly a DART_REWARD_ count.
				if(PlayerInfo.Instance.rewardCount == GameInfo.DART_REWARD_1 || PlayerInfo.Instance.rewardCount == GameInfo.DART_REWARD_2 || PlayerInfo.Instance.rewardCount == GameInfo.DART_REWARD_3){
					UIScreenController.Instance.showReward();
				}
				
			}else{
				SocialManager.Instance.SendGameOver();
				PlayerInfo.Instance.loseCount++;
			}
			
			
			
			// The reward progress panel is shown only in multiplayer.
			_rewardProgress.SetActive(true);
			
		}else{
			
			_rewardProgress.SetActive(false);
			
			
			if(Game.Instance.isWin == GameInfo.WIN || Game.Instance.gameMode == Game.GameMode.DUAL){
				
				// A review prompt appears after a win once adPoint reaches AD_POINT, until isReview
				// is set.
				if(!PlayerInfo.Instance.isReview && Game.Instance.adPoint >= GameInfo.AD_POINT)
				{
					UIScreenController.Instance.showReview();
				}
			}
		}
		
		
		// isWin is lowered only in stage mode, so in every other mode the per-type panel is
		// activated.
		bool isWin = true;
		if (Game.Instance.gameMode == Game.GameMode.STAGE) {
			_stage.SetActive(true);
			if (Game.Instance.isWin != GameInfo.WIN) {
				isWin = false;
			}
			
			// The last stage always uses the lose layout, even after a win.
			if(PlayerInfo.Instance.currentStage == GameInfo.MAX_STAGE){
				isWin = false;
			}
		} else {
			
			// In non-stage modes, a game type not listed here activates no per-type panel.
			switch(Game.Instance.gameType){
			case Game.GameType.ZERO_ONE_3 :
			case Game.GameType.ZERO_ONE_5 :
				_zeroOne.SetActive(isWin);
				break;
			case Game.GameType.COUNT_UP :
				_countUp.SetActive(isWin);
				break;
			case Game.GameType.CRICKET :
				_criket.SetActive(isWin);
				break;
			case Game.GameType.ROUND_THE_CLOCK :
				_RTC.SetActive(isWin);
				break;
			case Game.GameType.HARF_IT :
				_harfIt.SetActive(isWin);
				break;
			}
		}  
		
		
		if (Game.Instance.gameMode == Game.GameMode.STAGE) {
			// The win and lose sets exclude each other in stage mode, and _normalSet is used only
			// outside it.
			_stageSet_win.SetActive(isWin);
			_stageSet_lose.SetActive(!isWin);
			_normalSet.SetActive(false);
		} else {
			_stageSet_win.SetActive(false);
			_stageSet_lose.SetActive(false);
			_normalSet.SetActive(true);
		}
	}
	
	void OnDisable() {
		base.OnDisable();
		
		// Only the per-type panels and _stage are cleared here; the three sets are reassigned on
		// every enable instead.
		if(_zeroOne.activeSelf){
			_zeroOne.SetActive(false);
		}
		if(_criket.activeSelf){
			_criket.SetActive(false);
		}
		if(_countUp.activeSelf){
			_countUp.SetActive(false);
		}
		if(_RTC.activeSelf){
			_RTC.SetActive(false);
		}
		if(_harfIt.activeSelf){
			_harfIt.SetActive(false);
		}
		if(_stage.activeSelf){
			_stage.SetActive(false);
		}
	}

	#endregion
}
