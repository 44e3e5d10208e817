/*
 * Runs the in-game HUD: every time the screen is enabled, init resets per-game flags, shows or
 * hides the second player by level, subscribes to four Game events, applies per-mode board
 * settings and adPoint, picks the score boards, starts the game and sends an analytics screen
 * name. After that, Game drives the display through the subscribed handlers. Each handler takes a
 * player index, where -1 means reset every player, and routes the values to the panels or to the
 * boards held in _currentBoard. OnDisable removes the dart and unsubscribes the same four
 * handlers. setBoardType must fill _currentBoard before anything reads it.
 */
using UnityEngine;

public class IngameUI : UIScreen {
	[SerializeField] private UISprite _2p;
	[SerializeField] private UISprite _com;
	[SerializeField] private GameObject _multiPanel_my;
	[SerializeField] private GameObject _multiPanel_enemy;
	[SerializeField] private GameObject _stagePanel;

	[SerializeField] private GameObject _normalPanel;
	[SerializeField] private GameObject _pause;
	[SerializeField] private ScoreBoardController _stageBoard_zeroOne;
	[SerializeField] private ScoreBoardController _stageBoard_RTC;
	[SerializeField] private GameObject _cameraBoard;
	[SerializeField] private GameObject _stageBoard;
	[SerializeField] private GameObject[] _normalBoard;
	/// <summary>
	/// Per-player icon panels for every mode except MULTI; slot 1 is hidden at PRACTICE level.
	/// </summary>
	[SerializeField] private PlayerPanelController[] _panelController = new PlayerPanelController[2];
	/// <summary>
	/// Used instead of _panelController in MULTI mode; refreshPlayerPanel loops over
	/// _panelController.Length for both arrays, so the two must be the same length.
	/// </summary>
	[SerializeField] private PlayerPanelController[] _multiPanelController = new PlayerPanelController[2];
	[SerializeField] private GameObject[] _multiTimegage = new GameObject[2];

	[SerializeField] private ScoreBoardController[] _criketBoard = new ScoreBoardController[2];
	[SerializeField] private ScoreBoardController[] _harfitBoard = new ScoreBoardController[2];
	[SerializeField] private ScoreBoardController[] _countupBoard = new ScoreBoardController[2];
	[SerializeField] private ScoreBoardController[] _zerooneBoard = new ScoreBoardController[2];

	/// <summary>
	/// Boards that receive score updates, indexed by player. After setClassicBoardType it is one of
	/// the serialized arrays itself; in stage mode it is a two-slot array with only slot 0 filled.
	/// </summary>
	private ScoreBoardController[] _currentBoard = new ScoreBoardController[2];

	void Start ()
	{
	}

	void OnApplicationPause (bool isPause)
	{
		// The pause popup opens only when the app is going into the background (isPause true). It
		// is suppressed while dontShowPause is set, during FINISH or either INIT state, and in
		// MULTI mode.
		if (Game.Instance.dontShowPause)
			return;
		else if (Game.Instance.gameState == Game.GameState.FINISH ||
			Game.Instance.gameState == Game.GameState.INIT_GAME ||
			Game.Instance.gameState == Game.GameState.INIT_GAME_NOCAM)
			return;
		else if (Game.Instance.gameMode == Game.GameMode.MULTI)
			return;

		if (isPause) {
			UIScreenController.Instance.switchPopup ("PausePopup");
		}
	}

	public override void init()
	{
		Game.Instance.dontShowPause = false;
		Game.Instance.setCameraOffset(Vector3.zero);
		// A fresh array keeps stage mode, which fills only slot 0, from reusing boards left by a
		// classic session; slot 1 stays null and the null checks below skip it.
		_currentBoard = new ScoreBoardController[2];
		if (Game.Instance.gameLevel == Game.GameLevel.PRACTICE)
		{
			if (_panelController[1].gameObject.activeSelf)
				_panelController[1].gameObject.SetActive (false);
		}
		else
		{
			if (!_panelController [1].gameObject.activeSelf)
				_panelController [1].gameObject.SetActive (true);
		}

		// Subscribes on every init; OnDisable removes them with new delegate instances, which
		// works because C# removal matches on target and method.
		Game.Instance.changePanelInfo += new Game.ChangePanelInfo (refreshPlayerPanel);
		Game.Instance.changePlayerBoard += new Game.ChangePanelInfo (refreshPlayerBoard);
		Game.Instance.changeTotalScore += new Game.ChangeTotalScore (setTotalScore);
		Game.Instance.changeGamemode += new Game.ChangeGamemode (changeGamemode);

		// adPoint is compared with GameInfo.AD_POINT by MainUI to decide when to show the review
		// prompt. Stage mode adds 2, MULTI adds 10 and the other modes add 5.
		if (Game.Instance.gameMode == Game.GameMode.STAGE) {
				MissionHandler.Instance.readStageData ();

			// Point
				int currentStage = PlayerInfo.Instance.currentStage;
				if (currentStage <= 50) 
					Game.Instance.adPoint += 2;
				else if (currentStage <= 100)
					Game.Instance.adPoint += 2;
				else
					Game.Instance.adPoint += 2;

		}else if(Game.Instance.gameMode == Game.GameMode.MULTI){
			Game.Instance.adPoint += 10;
			// MULTI and the classic modes push the same board type, action and block values.
			// SelectPopup sends setBoardAction(1, 0, 0) again when leaving or restarting a game.
			Game.Instance.setBoardType (1);
			Game.Instance.setBoardAction (1, 0, 0);
			Game.Instance.setBoardBlock(1);
		}else{
			Game.Instance.adPoint += 5;
			Game.Instance.setBoardType (1);
			Game.Instance.setBoardAction (1, 0, 0);
			Game.Instance.setBoardBlock(1);
		}
		// Must run before refreshPlayerBoard and changeGamemode, since both read _currentBoard.
		setBoardType ();
		refreshPlayerBoard (Game.Instance.currentPlayer, Game.Instance.getThrowCount (), Game.Instance.getRoundScore ());

		// startGame runs in every mode; only SINGLE enables the computer opponent, and every other
		// mode explicitly turns it off.
		if (Game.Instance.gameMode == Game.GameMode.SINGLE) {
			Game.Instance.startGame ();
			Game.Instance.setComputer (true);
		} else {
			Game.Instance.startGame ();
			Game.Instance.setComputer (false);
		}

		// Calls the same handler that Game raises later, so the panels match the current mode and
		// level from the start.
		changeGamemode (Game.Instance.gameMode, Game.Instance.gameLevel);
		sendAnalyticsScreenInfo ();
	}

	public override void backKey ()
	{
		if (Game.Instance.dontShowPause)
			return;
		else if (Game.Instance.gameState == Game.GameState.INIT_GAME ||
			Game.Instance.gameState == Game.GameState.INIT_GAME_NOCAM ||
			Game.Instance.gameMode == Game.GameMode.MULTI)
			return;

		// Uses the same guards as OnApplicationPause except that FINISH is allowed here.
		UIScreenController.Instance.pushPopup ("PausePopup");
	}

	void OnEnable ()
	{
		init ();
	}

	void OnDisable ()
	{
		// When no Game instance exists there is nothing to clean up or unsubscribe from.
		if (Game.Instance == null)
			return;

		Game.Instance.removeDart ();

		Game.Instance.changePanelInfo -= new Game.ChangePanelInfo (refreshPlayerPanel);
		Game.Instance.changePlayerBoard -= new Game.ChangePanelInfo (refreshPlayerBoard);
		Game.Instance.changeTotalScore -= new Game.ChangeTotalScore (setTotalScore);
		Game.Instance.changeGamemode -= new Game.ChangeGamemode (changeGamemode);
	}

	private void setBoardType ()
	{
		Game.GameType gameType = Game.Instance.gameType;
		Game.GameMode gameMode = Game.Instance.gameMode;

		// Hides every board and time gauge first, so only the ones chosen for the current mode end
		// up active.
		for (int i = 0; i < 2; ++i) {
			_criketBoard [i].gameObject.SetActive (false);	
			_harfitBoard [i].gameObject.SetActive (false);
			_countupBoard [i].gameObject.SetActive (false);
			_zerooneBoard [i].gameObject.SetActive (false);
		}
		_stageBoard_zeroOne.gameObject.SetActive (false);
		_stageBoard_RTC.gameObject.SetActive (false);

		_cameraBoard.SetActive(false);
		_stageBoard.SetActive (false);
		_multiTimegage [0].SetActive (false);
		_multiTimegage [1].SetActive (false);
		if (gameMode == Game.GameMode.STAGE) {
			setStageBoardType (Game.Instance.gameType);
			_stageBoard.SetActive (true);
		} else if (gameMode == Game.GameMode.MULTI) {
			// MULTI ignores the selected gameType and always shows the ZERO_ONE_3 board pair with
			// both time gauges.
			setClassicBoardType (Game.GameType.ZERO_ONE_3);
			_multiTimegage [0].SetActive (true);
			_multiTimegage [1].SetActive (true);
		} else {
			setClassicBoardType (gameType);
			_cameraBoard.SetActive(true);
		}
	}

	private void setStageBoardType (Game.GameType type)
	{
		switch(type)
		{
		case Game.GameType.ZERO_ONE_3:
		case Game.GameType.ZERO_ONE_5:
		case Game.GameType.ZERO_ONE_STAGE:
			// Stage mode has a single board in slot 0; for any other type _currentBoard[0] stays
			// null and nothing is activated.
			_currentBoard [0] = _stageBoard_zeroOne;
			break;
		case Game.GameType.ROUND_THE_CLOCK:
			_currentBoard [0] = _stageBoard_RTC;
			break;
		default:

			break;
		}

		if (_currentBoard [0] != null)
			_currentBoard [0].gameObject.SetActive (true);
	}

	private void setClassicBoardType (Game.GameType type)
	{
		switch (type) {
		case Game.GameType.ZERO_ONE_3:
		case Game.GameType.ZERO_ONE_5:
			_currentBoard = _zerooneBoard;
			break;
		case Game.GameType.COUNT_UP:
			_currentBoard = _countupBoard;
			break;
		case Game.GameType.CRICKET:
			_currentBoard = _criketBoard;
			break;
		case Game.GameType.ROUND_THE_CLOCK:
			// In classic modes ROUND_THE_CLOCK reuses the zero-one boards, while stage mode has
			// its own RTC board.
			_currentBoard = _zerooneBoard;
			break;
		case Game.GameType.HARF_IT:
			_currentBoard = _harfitBoard;
			break;
		default:
			// With an unmatched type, _currentBoard becomes null and no board is shown.
			_currentBoard = null;

			break;
		}

		if (_currentBoard != null) {
			for (int i = 0; i < _currentBoard.Length; ++i)
				_currentBoard [i].gameObject.SetActive (true);
		}
	}

	private void refreshPlayerPanel (int player, int count, int score)
	{
		Game.GameMode gameMode = Game.Instance.gameMode;
		// player -1 resets both panels; otherwise player (0 or 1) selects which panel changes its
		// icon to the given count and score.
		if (player == -1) {
			for (int i = 0; i < _panelController.Length; ++i) {
				if (gameMode == Game.GameMode.MULTI)
					_multiPanelController [i].reset ();
				else
					_panelController [i].reset ();
			}
		} else {
			if (gameMode == Game.GameMode.MULTI)
				_multiPanelController [player].changeIcon (count, score); 
			else
				_panelController [player].changeIcon (count, score);
		}
	}

	private void refreshPlayerBoard (int player, int count, int score)
	{
		// player -1 calls init on every board; otherwise the player's board gets setScore(count,
		// score). In stage mode the null slot 1 is skipped.
		if (player == -1) {
			for (int i = 0; i < _currentBoard.Length; ++i) {
				if (_currentBoard [i] != null)
					_currentBoard [i].init ();
			}
		}
		else
		{
			if (_currentBoard [player] != null)
				_currentBoard [player].setScore (count, score);
		}
	}

	private void setTotalScore (int player, int totalScore)
	{
		if (_currentBoard [player] != null)
			_currentBoard [player].setTotalScore (totalScore);
	}

	private void changeGamemode (Game.GameMode mode, Game.GameLevel level)
	{
		// PRACTICE hides player 2's panel and board, and any other level shows them. The
		// activeSelf checks only avoid redundant SetActive calls.
		if (level == Game.GameLevel.PRACTICE) {
			if (_panelController [1].gameObject.activeSelf)
				_panelController [1].gameObject.SetActive (false);
			if (_currentBoard [1] != null)
			{
				if(_currentBoard[1].gameObject.activeSelf)
					_currentBoard [1].gameObject.SetActive (false);
			}
		} else {
			if (!_panelController [1].gameObject.activeSelf)
				_panelController [1].gameObject.SetActive (true);
			if (_currentBoard [1] != null)
			{
				if (!_currentBoard [1].gameObject.activeSelf)
					_currentBoard [1].gameObject.SetActive (true);
			}
		}

		if (mode == Game.GameMode.MULTI) {
			_multiPanel_my.SetActive (true);
			_multiPanel_enemy.SetActive (true);
			_stagePanel.SetActive (false);
			_normalPanel.SetActive (false);
			_pause.SetActive (false);
		}
		else if(mode == Game.GameMode.STAGE) {
			// If the stage panel is already active, the SetActive(true) below fires no OnEnable,
			// so StageUI is reinitialised explicitly here.
			if (_stagePanel.activeSelf)
				_stagePanel.GetComponent<StageUI> ().init ();

			_multiPanel_my.SetActive (false);
			_multiPanel_enemy.SetActive (false);
			_stagePanel.SetActive (true);
			_normalPanel.SetActive (false);
			_pause.SetActive (true);
		} else {
			_multiPanel_my.SetActive (false);
			_multiPanel_enemy.SetActive (false);
			_stagePanel.SetActive (false);
			_normalPanel.SetActive (true);
			_pause.SetActive (true);
			// SINGLE shows the computer label and DUAL shows the second-player label; other modes
			// leave both sprites as they were.
			if(mode == Game.GameMode.SINGLE)
			{
				_2p.enabled = false;
				_com.enabled = true;
			}
			else if(mode == Game.GameMode.DUAL)
			{
				_2p.enabled = true;
				_com.enabled = false;
			}
		}
	}
	private void sendAnalyticsScreenInfo()
	{
		// SINGLE and DUAL map each gameType to its own name, and MULTI and STAGE each send one
		// fixed name. An unknown mode or type sends null.
		string screenName = null;
		Game.GameMode gameMode = Game.Instance.gameMode;
		if (gameMode == Game.GameMode.SINGLE) {
			switch (Game.Instance.gameType) {
			case Game.GameType.ZERO_ONE_3:
				screenName = "SCREEN_CLASSIC_301";
				break;
			case Game.GameType.ZERO_ONE_5:
				screenName = "SCREEN_CLASSIC_501";
				break;
			case Game.GameType.COUNT_UP:
				screenName = "SCREEN_CLASSIC_COUNT_UP";
				break;
			case Game.GameType.CRICKET:
				screenName = "SCREEN_CLASSIC_CRIKET";
				break;
			case Game.GameType.HARF_IT:
				screenName = "SCREEN_CLASSIC_HARF_IT";
				break;
			case Game.GameType.ROUND_THE_CLOCK:
				screenName = "SCREEN_CLASSIC_RTC";
				break;
			default:
				screenName = null;
				break;
			}
		} else if (gameMode == Game.GameMode.DUAL) {
			switch (Game.Instance.gameType) {
			case Game.GameType.ZERO_ONE_3:
				screenName = "SCREEN_DUAL_301";
				break;
			case Game.GameType.ZERO_ONE_5:
				screenName = "SCREEN_DUAL_501";
				break;
			case Game.GameType.COUNT_UP:
				screenName = "SCREEN_DUAL_COUNT_UP";
				break;
			case Game.GameType.CRICKET:
				screenName = "SCREEN_DUAL_CRIKET";
				break;
			case Game.GameType.HARF_IT:
				screenName = "SCREEN_DUAL_HARF_IT";
				break;
			case Game.GameType.ROUND_THE_CLOCK:
				screenName = "SCREEN_DUAL_RTC";
				break;
			default:
				screenName = null;
				break;
			}
		} else if (gameMode == Game.GameMode.MULTI) {
			screenName = "SCREEN_MULTI";
		} else if (gameMode == Game.GameMode.STAGE) {
			screenName = "SCREEN_STAGE_INGAME";
		} else {
			screenName = null;
		}
		SocialManager.Instance.sendScreenName (screenName);

	}
}
