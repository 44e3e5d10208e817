/*
 * Holds the shared state of a two-player darts match and drives its flow: total scores, per-round
 * records, throw counts, target numbers, the current player and the game state, reached through
 * the lazily found Instance. Setters for scores, throws, targets and mode raise events so panels
 * and boards can redraw. The gameState setter starts the intro camera or the target effect before
 * storing the new state. A touch in READY_FIRE spawns a dart under the wall holder, and nextTurn
 * advances turns and rounds and ends COUNT_UP and HARF_IT matches. init resets everything for the
 * chosen game type, and pickNumber suggests an aiming target for each type.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
	private static Game _instance = null;
	
	public enum GameState
	{
		NONE				= 0,
		INIT_GAME			= 1,
		INIT_GAME_NOCAM		= 2,
		READY_FIRE			= 3,
		SHOOTED				= 4,
		TURN_SWAP			= 5,
		WAIT				= 6,
		FINISH				= 7,
		MOVE_CAMERA			= 8,
		SHOW_PANEL			= 9,
	}
	
	public enum GameMode
	{
		SINGLE	= 0,
		MULTI	= 1,
		DUAL	= 2,
		STAGE	= 3,
	}
	
	public enum GameLevel
	{
		PRACTICE	= 0,
		EASY		= 1,
		NORMAL		= 2,
		HARD		= 3,
	}
	
	public enum GameType
	{
		ZERO_ONE_3		= 0,
		ZERO_ONE_5		= 1,
		ZERO_ONE_STAGE	= 2,
		COUNT_UP		= 3,
		CRICKET			= 4,
		ROUND_THE_CLOCK	= 5,
		HARF_IT			= 6,
	}
	
	public delegate void ChangePanelInfo(int player, int count, int score);			// 점수 표시 패널 정보 업데이트
	public delegate void ChangeTotalScore(int player, int totalScore);					// 인게임 보더 토탈 스코어 표시 델리게이트
	public delegate void ChangeGamemode(GameMode mode, GameLevel level);				// 게임 모드 변경 딜리게이트
	public delegate void ChangeThrowCount(int throwCount);								// 던진 횟수 표시 업데이트
	public event ChangePanelInfo changePanelInfo = null;
	public event ChangePanelInfo changePlayerBoard = null;
	public event ChangeTotalScore changeTotalScore = null;
	public event ChangeGamemode changeGamemode = null;
	public event ChangeThrowCount changeThrowCount = null;

	[SerializeField] EffectCenter _effectCenter = null;
	[SerializeField] GameObject _dartPanel = null;
	
	/// <summary>
	/// Dart prefabs indexed by PlayerInfo's dartType: _dart is spawned for player 0 and _dart_b for
	/// player 1, so both arrays need an entry at every dartType value.
	/// </summary>
	[SerializeField] GameObject[] _dart = new GameObject[4];
	[SerializeField] GameObject[] _dart_b = new GameObject[4];
	[SerializeField] GameObject _dartSet_board = null;
	[SerializeField] GameObject _dartSet_wall = null;
	[SerializeField] Computer _computer = null;
	[SerializeField] DartBoardController _boardController = null;
	[SerializeField] IntroCam _introCam = null;
	
	private int _currentPlayer = 0;						// 현재 플레이어
	
	public int DART_THROW_COUNT_LIMIT
	{
		get
		{
			return _dartThrowCount;
		}
		set
		{
			_dartThrowCount = value;
		}
	}
	private int _dartThrowCount = 3;				// darts a player throws in one turn
	/// <summary>
	/// Per-player throw counts, indexed 0 and 1 like the other two-slot arrays here; an index of 2
	/// or more raises IndexOutOfRangeException.
	/// </summary>
	private int[] _throwCount = new int[2];
	public int getThrowCount()
	{
		return getThrowCount(_currentPlayer);
	}
	public int getThrowCount(int player)
	{
		return _throwCount[player];
	}
	public void setThrowCount(int player, int count)
	{
		_throwCount[player] = count;
		// Listeners receive only the count, not which player it belongs to.
		if (changeThrowCount != null) {
			changeThrowCount(count);
		}
	}
	
	public int currentPlayer
	{
		get
		{
			return _currentPlayer;
		}
		set
		{
			_currentPlayer = value;
			// Any value of 2 or more wraps to player 0, so incrementing through this setter
			// alternates between 0 and 1; negative values are stored as given.
			if (_currentPlayer >= 2) _currentPlayer = 0;
		}
	}
	
	private bool _isContinue = false;
	public bool isContinue
	{
		get { return _isContinue; }
		set { _isContinue = value; }
	}
	public bool isInappCancel
	{
		get { return _isInappCancel; }
		set { _isInappCancel = value; }
	}
	private bool _isInappCancel = false;
	private string _inappPrice = "BUY";
	public string inappPrice
	{
		get
		{
			// While the price is still the placeholder, every read asks SocialManager for prices
			// again and still returns the placeholder; this class changes it only through the
			// setter.
			if (_inappPrice.Equals("BUY")) SocialManager.Instance.getInappPrices();
			return _inappPrice;
		}
		set { _inappPrice = value; }
	}
	/// <summary>
	/// 승리 여부
	/// </summary>
	/// <value><c>1</c>승리; <c>0</c>무승부; <c>-1</c>패배.</value>
	private int _isWin = GameInfo.LOSE;
	public int isWin
	{
		get { return _isWin; }
		set { _isWin = value; }
	}
	
	private GameState _gamestate = GameState.NONE;
	public GameState gameState
	{
		get
		{
			return _gamestate;
		}
		set
		{
			// These side effects run before _gamestate is stored, so anything they call that reads
			// gameState still sees the previous state.
			if (value == GameState.INIT_GAME) {
				gameStart();
			} else if (value == GameState.INIT_GAME_NOCAM) {
				gameStart(true);
			} else if (value == GameState.READY_FIRE) {
				// On READY_FIRE the target effect is shown except in MULTI, in SINGLE at HARD
				// level, and in SINGLE while player 1 is up; DUAL and STAGE always show it.
				if (gameMode != GameMode.MULTI) {
					if (gameMode != GameMode.SINGLE || gameLevel != GameLevel.HARD) {
						if (gameMode != GameMode.SINGLE || Instance.currentPlayer != 1) {
							_effectCenter.targetEffect(boardType, true);
						}
					}
				}
			}
			
			_gamestate = value;
		}
	}
	
	
	[SerializeField] GameMode _gameMode = GameMode.DUAL;
	public GameMode gameMode
	{
		get
		{
			return _gameMode;
		}
		set
		{
			_gameMode = value;
			if (changeGamemode != null) {
				// The gameMode and gameLevel setters both send the pair, so listeners always get
				// the current combination.
				changeGamemode(gameMode, gameLevel);
			}
		}
	}
	
	private GameType _gameType = GameType.ZERO_ONE_3;
	public GameType gameType
	{
		get { return _gameType; }
		set { _gameType = value; }
	}
	
	private GameLevel _gameLevel = GameLevel.EASY;
	public GameLevel gameLevel
	{
		get
		{
			return _gameLevel;
		}
		set
		{
			_gameLevel = value;
			if (changeGamemode != null) {
				changeGamemode(gameMode, gameLevel);
			}
		}
	}
	
	private int[] _playerScore = new int[2];
	
	public int getPlayerScore()
	{
		return getPlayerScore(_currentPlayer);
	}
	public int getPlayerScore(int player)
	{
		return _playerScore[player];
	}
	public void setPlayerScore(int score)
	{
		setPlayerScore(_currentPlayer, score);
	}
	public void setPlayerScore(int player, int score)
	{
		_playerScore[player] = score;
		if (changeTotalScore != null) {
			changeTotalScore(player, score);
		}
	}
	public void addPlayerScore(int score)
	{
		setPlayerScore(getPlayerScore() + score);
	}
	
	private int _burstScore = 0;
	public int burstScore
	{
		get { return _burstScore; }
		set { _burstScore = value; }
	}
	
	private int _tempScore;			// 임시 점수 보관
	public int tempScore
	{
		get
		{
			return _tempScore;
		}
		set
		{
			_tempScore = value;
			if (changePanelInfo != null) {
				// The count sent is one less than the throw count, e.g. with throw count 2 the
				// panel slot is 1.
				changePanelInfo(_currentPlayer, getThrowCount() - 1, _tempScore);
			}
		}
	}
	public void resetTempScore()
	{
		// Clears the value without raising changePanelInfo, unlike the tempScore setter.
		_tempScore = 0;
	}
	private int _gameRound;
	public int gameRound
	{
		get { return _gameRound; }
		set { _gameRound = value; }
	}
	private int[] _throwTurn = new int[2];
	public void setThrowTurn(int throwTime)
	{
		setThrowTurn(currentPlayer, throwTime);
	}
	public void setThrowTurn(int player, int throwTurn)
	{
		_throwTurn[player] = throwTurn;
	}
	public int getThrowTurn()
	{
		return getThrowTurn(currentPlayer);
	}
	public int getThrowTurn(int player)
	{
		return _throwTurn[player];
	}
	private int _turnScore;			// 현재 턴의 점수
	public int turnScore
	{
		get { return _turnScore; }
		set { _turnScore = value; }
	}
	private int[][] _roundScore = new int[2][];		// 플레이 점수 기록(쿼터별 점수, 문제별 점수, 최종점수(mystage))
	/// <summary>
	/// Allocates MAX_ROUND slots per player; the accessors below ignore writes at or beyond
	/// MAX_ROUND and read those rounds as 0.
	/// </summary>
	public Game()
	{
		for (int i = 0; i < 2; i++) {
			_roundScore[i] = new int[GameInfo.MAX_ROUND];
		}
		adPoint = 0;
	}
	public int getRoundScore()
	{
		return getRoundScore(_currentPlayer, _gameRound);
	}
	public int getRoundScore(int round)
	{
		return getRoundScore(_currentPlayer, round);
	}
	public int getRoundScore(int player, int round)
	{
		// A stage counts a round for every dart after the third, past MAX_ROUND; those rounds are not kept.
		if (round >= GameInfo.MAX_ROUND) return 0;
		return _roundScore[player][round];
	}
	public void setRoundScore(int score)
	{
		setRoundScore(_currentPlayer, _gameRound, score);
	}
	public void setRoundScore(int round, int score)
	{
		setRoundScore(_currentPlayer, round, score);
	}
	public void setRoundScore(int player, int round, int score)
	{
		// Out-of-range writes return before any board event fires.
		if (player > 1) return;	// 1P or 2P
		if (round >= GameInfo.MAX_ROUND) return;	// 범위 넘어감
		_roundScore[player][round] = score;
		
		// Per-round games redraw the given round slot on the board, while the 01 games always pass
		// slot 0; ROUND_THE_CLOCK raises no board event here and is reported from setTargetNumber
		// instead.
		switch (gameType) {
		case GameType.COUNT_UP:
		case GameType.CRICKET:
		case GameType.HARF_IT:
			if (changePlayerBoard != null) {
				changePlayerBoard(player, round, score);
			}
			break;
		case GameType.ZERO_ONE_3:
		case GameType.ZERO_ONE_5:
		case GameType.ZERO_ONE_STAGE:
			if (changePlayerBoard != null) {
				changePlayerBoard(player, 0, score);
			}
			break;
		}
	}
	
	private int[] _targetNumber = new int[2];
	public void setTargetNumber(int number)
	{
		setTargetNumber(currentPlayer, number);
	}
	public void setTargetNumber(int player, int number)
	{
		_targetNumber[player] = number;
		// Only ROUND_THE_CLOCK reports target changes to the board, using slot 0, or the current
		// mission index in STAGE mode.
		if (gameType == GameType.ROUND_THE_CLOCK) {
			if (changePlayerBoard != null) {
				var index = 0;
				if (gameMode == GameMode.STAGE) {
					index = MissionHandler.Instance.missionIndex;
				}
				changePlayerBoard(player, index, number);
			}
		}
	}
	public int getTargetNumber()
	{
		return getTargetNumber(currentPlayer);
	}
	public int getTargetNumber(int player)
	{
		return _targetNumber[player];
	}
	
	private int _maxDart = 0;
	public int maxDart
	{
		get { return _maxDart; }
		set { _maxDart = value; }
	}
	
	private Vector3 _lastDartPos = Vector3.zero;
	public Vector3 lastDartPos
	{
		get { return _lastDartPos; }
		set { _lastDartPos = value; }
	}
	
	private int _boardType = 1;
	public int boardType
	{
		get { return _boardType; }
		set { _boardType = value; }
	}
	
	public Vector3 cameraOffset
	{
		get;
		set;
	}
	
	public int adPoint
	{
		get;
		set;
	}

	public bool dontShowPause
	{
		get;
		set;
	}
	
	public static Game Instance
	{
		get
		{
			if(_instance == null)
			{
				// Found once and cached; if no Game exists in the scene the lookup yields null and
				// is retried on the next access.
				_instance = FindObjectOfType(typeof(Game)) as Game;
			}
			return _instance;
		}
	}
	
	public void resetGame()
	{
		init();
	}
	
	public void startGame()
	{
		// The state is set first, so the intro starts before init resets scores and darts;
		// restartGame follows the same order with the no-camera state.
		gameState = GameState.INIT_GAME;
		init();
	}
	
	public void restartGame()
	{
		gameState = GameState.INIT_GAME_NOCAM;
		init();
	}
	
	private void init()
	{
		if (changePanelInfo != null) {
			// Sends player -1, the same call resetIngamePlayerPanel makes, before any per-player
			// state is reset.
			changePanelInfo(-1, 0, 0);
		}
		isWin = GameInfo.LOSE;
		MissionHandler.Instance.resetMissionIndex();
		
		_computer.reset();
		removeDart();
		resetTempScore();
		turnScore = 0;
		gameRound = 0;
		// setDefaultScore must run before the loop below, because ZERO_ONE_STAGE seeds every round
		// slot from player 0's score set here.
		setDefaultScore();
		resetTargetNum();
		
		if (gameMode == GameMode.MULTI) {
			// In MULTI the side that does not move first starts at index 1, matching the round-end
			// check in nextTurn.
			currentPlayer = SocialManager.Instance._isFirst ? 0 : 1;
		} else {
			currentPlayer = 0;
		}
		
		for (int player = 0; player < 2; player++) {
			setThrowCount(player, 0);
			setThrowTurn(player, 0);
			for (int round = 0; round < GameInfo.MAX_ROUND; round++) {
				var roundScore = 0;
				// Round slots start at 301 or 501 for the two fixed 01 games, at the stage start
				// score for ZERO_ONE_STAGE, and at 0 for every other type.
				switch (gameType) {
				case GameType.ZERO_ONE_3:
					roundScore = 301;
					break;
				case GameType.ZERO_ONE_5:
					roundScore = 501;
					break;
				case GameType.ZERO_ONE_STAGE:
					roundScore = getPlayerScore(0);
					break;
				}
				setRoundScore(player, round, roundScore);
			}
		}

		MissionHandler.Instance.resetMissionIndex();
		if (changePlayerBoard != null) {
			changePlayerBoard(-1, 0, 0);
		}
	}
	
	
	private void setDefaultScore()
	{
		int roundScore = 0;
		switch (gameType) {
		case GameType.ZERO_ONE_3:
			roundScore = 301;
			break;
		case GameType.ZERO_ONE_5:
			roundScore = 501;
			break;
		case GameType.ZERO_ONE_STAGE:
			roundScore = MissionHandler.Instance.defaultScore;
			break;
		}
		
		// Both players get the same start score, and changeTotalScore is raised once for each.
		for (int player = 0; player < 2; player++) {
			setPlayerScore(player, roundScore);
		}
	}
	
	private void resetTargetNum()
	{
		for (int player = 0; player < 2; player++) {
			// HARF_IT, and ROUND_THE_CLOCK outside STAGE, rebuild the mission list once per player
			// and give each player its first mission as target; ROUND_THE_CLOCK in STAGE leaves
			// targets untouched, and every other type clears them to 0.
			if (gameType == GameType.HARF_IT) {
				MissionHandler.Instance.setMissionHarfIt();
		        int target = MissionHandler.Instance.getFirstMission();
				setTargetNumber(player, target);
			} else if (gameType == GameType.ROUND_THE_CLOCK) {
				// ROUND_THE_CLOCK은 스테이지에서는 다르게 셋팅
				if (gameMode != GameMode.STAGE) {
					MissionHandler.Instance.setMissionRTC();
					var target = MissionHandler.Instance.getFirstMission();
					setTargetNumber(player, target);
				}
			} else {
				setTargetNumber(player, 0);
			}
		}
	}
	
	void Start()
	{
		// Written to the field directly so the gameState setter's intro and effect side effects do
		// not run at startup.
		_gamestate = GameState.NONE;
		
		init();
		
		SocialManager.Instance.getInappPrices();
		
		InputManager.Instance.touchEvent += onTouch;
	}
	
	void Update()
	{
	}
	
	void onTouch(TouchPhase phase, int id, float x, float y, float dx, float dy)
	{
		// Darts are created only while waiting for a throw, only when the touch is not over a UI
		// element, only for player 0 unless in DUAL mode, and only on the first frame of a touch.
		if (_gamestate != GameState.READY_FIRE) {
			return;
		}
		if (UICamera.hoveredObject != null) {		// button touch
			return;
		}
		
		if (gameMode != GameMode.DUAL && currentPlayer != 0) {
			return;
		}
		
		if (phase == TouchPhase.Began) {
			createDart(x, y);
		}
	}
	
	private void createDart(float x, float y)
	{
		UIScreenController.Instance.closePopup("TutorialGuidePopup");
		
		// The dart spawns DART_DISTANCE (10) units in front of the dart panel's depth, measured from
		// the camera.
		var zCam = Camera.main.transform.position.z;
		// ViewportToWorldPoint takes depth measured from the camera, so with the camera at z -10
		// and the panel at z 5 the spawn depth is 15 minus DART_DISTANCE.
		var zNom = _dartPanel.transform.position.z - zCam;
		var zSub = zNom - GameInfo.DART_DISTANCE;
		var pos = Camera.main.ViewportToWorldPoint (new Vector3 (x, y, zSub));
		
		int dartIndex = (int)PlayerInfo.Instance.dartType;
		
		var dart = (currentPlayer == 0) ?
			Instantiate(_dart[dartIndex], pos, Quaternion.identity) :
				Instantiate(_dart_b[dartIndex], pos, Quaternion.identity);
		
		// x and y are viewport coordinates from 0 to 1, so yaw runs from -4 degrees at the left
		// edge to 4 at the right, and pitch from 0 at the bottom to -10 at the top.
		var xOffset = (x - 0.5f) * 8f;
		
		
		var angles = dart.transform.eulerAngles;
		angles.x = y * -10f;
		angles.y = xOffset;
		
		dart.transform.eulerAngles = angles;
		
		Shoot shoot = dart.GetComponent<Shoot>();
		// Shoot receives the panel and the board holder; the dart itself is parented to the wall
		// holder, which removeDart empties along with the board holder.
		shoot._dartBoard = _dartPanel;
		shoot._dartSet_board = _dartSet_board;
		
		dart.transform.parent = _dartSet_wall.transform;
	}
	
	public void removeDart()
	{
		int i = _dartSet_board.transform.childCount;
		if (i > 0) {
			// Children are destroyed from the last index down; Destroy takes effect at the end of
			// the frame, so the child count does not change during the loop.
			for (int n = i-1; n >= 0; n--) {
				Destroy(_dartSet_board.transform.GetChild (n).gameObject);
			}
		}
		
		i = _dartSet_wall.transform.childCount;
		if (i > 0) {
			for (int n = i-1; n >= 0; n--) {
				Destroy(_dartSet_wall.transform.GetChild (n).gameObject);
			}
		}
	}
	
	public void shootDart(Vector3 pos, int score)
	{
		_computer.createMultiDart(pos, score);
	}
	
	/// <summary>
	/// The type is also stored locally because the READY_FIRE target effect and disableTargetEffect
	/// pass boardType.
	/// </summary>
	public void setBoardType(int type)
	{
		boardType = type;
		_boardController.setBoardType(type);
	}
	
	public void setBoardAction(int type, int length, int value)
	{
		_boardController.startAction(type, length, value);
	}
	
	public void setBoardBlock(int type)
	{
		_boardController.setBlockType(type);
	}
	
	public void disableTargetEffect()
	{
		_effectCenter.targetEffect(boardType, false);
	}
	
	public void setComputer(bool isUse)
	{
		_computer.setUseComputer(isUse);
	}
	
/////////////////////////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////////////////////////
// GAME CUSTOM
	
	public void nextTurn()
	{
		// The throw turn of the player who just threw is counted before the player changes.
		setThrowTurn(getThrowTurn() + 1);
		
		// In HARF_IT a round score of 0 means no hit this round: the total is halved with
		// truncation, e.g. 75 becomes 37, and the round is stored as -1.
		if (gameType == GameType.HARF_IT && getRoundScore() == 0) {
			// 맞추지 못하면 총 점수가 반감
			var score = getPlayerScore();
			score = (int) (score * 0.5f);
			setPlayerScore(score);
			setRoundScore(-1);	// 실패한 라운드는 -1으로 입력
		}
		
		// 턴변경
		_currentPlayer++;
		
		// 1인용일 경우 고정
		if (_currentPlayer >= 2 || gameLevel == GameLevel.PRACTICE || gameMode == GameMode.STAGE) {
			// Outside MULTI, keeping the player at 0 in PRACTICE or STAGE makes every turn end a
			// round.
			_currentPlayer = 0;
		}
		
		// A round ends when the turn comes back to the player who threw first (in multiplayer,
		// player 1 when the peer starts).
		if (_currentPlayer == (gameMode == GameMode.MULTI && !SocialManager.Instance._isFirst ? 1 : 0)) {
			// 라운드 증가
			gameRound++;
			
			// count up
			if (gameType == GameType.COUNT_UP) {
				// COUNT_UP and HARF_IT end after their round limits, 8 and 6. isWin is always judged
				// from player 1's side.
				if (gameRound >= GameInfo.COUNT_UP_ROUND_LIMIT) {
					var p1Score = getPlayerScore(0);
					var p2Score = getPlayerScore(1);
					// A tie gives DRAW; HARF_IT below uses the same rule.
					isWin = p1Score > p2Score ? GameInfo.WIN : p1Score == p2Score ? GameInfo.DRAW : GameInfo.LOSE;
					gameState = GameState.FINISH;
				}
			} else if (gameType == GameType.HARF_IT) {
				if (gameRound >= GameInfo.HARF_IT_ROUND_LIMIT) {
					var p1Score = getPlayerScore(0);
					var p2Score = getPlayerScore(1);
					isWin = p1Score > p2Score ? GameInfo.WIN : p1Score == p2Score ? GameInfo.DRAW : GameInfo.LOSE;
					gameState = GameState.FINISH;
				} else {
					// Both players share the next mission number as their target for the new
					// round.
					var number = MissionHandler.Instance.getNextMission();
					for (int player = 0; player < 2; player++) {
						setTargetNumber(player, number);
					}
				}
			}
		}
	}
	
	public bool isRoundResult()
	{
		bool isResult = false;
		switch (gameType) {
		case GameType.COUNT_UP:
		case GameType.CRICKET:
		case GameType.HARF_IT:
			isResult = true;
			break;
		}
		return isResult;
	}
	
	public void continueGame()
	{
		// Takes three off player 0's throw count and reopens throwing through the gameState
		// setter, which may show the target effect again.
		_throwCount[0] -= 3;
		gameState = GameState.READY_FIRE;
	}
	
	public int pickNumber()
	{
		// The meaning of the result depends on the type: cricket returns a CRIKET_TARGET entry,
		// HARF_IT and ROUND_THE_CLOCK the current target number, COUNT_UP 20, and the 01 games a
		// code from pickZeroOneNumber.
		int target = 20;
		switch (gameType) {
		case GameType.COUNT_UP: target = 20; break;
		case GameType.CRICKET: target = pickCriketNumber(); break;
		case GameType.HARF_IT: target = getTargetNumber(); break;
		case GameType.ROUND_THE_CLOCK: target = getTargetNumber(); break;
		case GameType.ZERO_ONE_3:
		case GameType.ZERO_ONE_5:
		case GameType.ZERO_ONE_STAGE: target = pickZeroOneNumber(); break;
		}
		return target;
	}
	
	private int pickCriketNumber()
	{
		// Round slots act as per-target hit counts here, slot i holding hits on CRIKET_TARGET[i];
		// the first target the current player has under 3 hits on, or has closed while the
		// opponent has not, is chosen, and CRIKET_TARGET[0] is the fallback when both have closed
		// everything.
		int target = GameInfo.CRIKET_TARGET[0];
		int criketLength = GameInfo.CRIKET_TARGET.Length;
		int player = (currentPlayer == 0) ? 0 : 1;
		int another = (player == 0) ? 1 : 0;
		
		for (int i = 0; i < criketLength; i++) {
			int playerCount = getRoundScore(player, i);
			int anotherCount = getRoundScore(another, i);
			if (playerCount >= 3) {
				if (anotherCount < 3) {
					target = GameInfo.CRIKET_TARGET[i];
					break;
				}
			} else {
				target = GameInfo.CRIKET_TARGET[i];
				break;
			}
		}
		return target;
	}
	
	private int pickZeroOneNumber()
	{
		int score = getPlayerScore();											// 현재 점수
		// Targets are coded as multiplier times 100 plus number, as decoded below: 320 is triple
		// 20, 225 double 25, and 218 double 18.
		int target = 320;
		
		if (score >= 110) {
			target = 320;
			return target;
		} else if (score == 50) {
			target = 225;		// 25 + 200
			return target;
		} else if (score <= 40 && score % 2 == 0) {
			target = 200 + score / 2;
			return target;
		}
		
		// Otherwise the first table entry, checked as triple, single, then double at each index,
		// that leaves an even remainder from 2 to 40 is chosen, so the following dart can finish
		// on a double; if none does, 320 stays.
		for (int i = 0; i < GameInfo.SCORE_SINGLE.Length; i++) {
			var tripleScoreCut = score - GameInfo.SCORE_TRIPLE[i];
			var doubleScoreCut = score - GameInfo.SCORE_DOUBLE[i];
			var singleScoreCut = score - GameInfo.SCORE_SINGLE[i];
			if (tripleScoreCut > 0 && tripleScoreCut != 1 && tripleScoreCut <= 40 && tripleScoreCut % 2 == 0) {
				target = 300 + GameInfo.SCORE_TRIPLE[i] / 3;
				break;
			} else if (singleScoreCut > 0 && singleScoreCut != 1 && singleScoreCut <= 40 && singleScoreCut % 2 == 0) {
				target = 100 + GameInfo.SCORE_SINGLE[i];
				break;
			} else if (doubleScoreCut > 0 && doubleScoreCut != 1 && doubleScoreCut <= 40 && doubleScoreCut % 2 == 0) {
				target = 200 + GameInfo.SCORE_DOUBLE[i] / 2;
				break;
			}
		}
		
		var multiplier = target / 100;			// 횟수
		var number = target % 100;			// 숫자
		if (multiplier == 0) multiplier = 1;
		
		// If the chosen throw would leave exactly 1, which no double can finish, the tables are
		// searched again for an entry that leaves 0 or more than 1, and that table value itself is
		// returned.
		var tempScore = score - number * multiplier;
		if (tempScore == 1) {
			// 하나 남으면 하나씩 빼기
			for (int i = 0; i < GameInfo.SCORE_SINGLE.Length; i++) {
				var tripleLeft = score - GameInfo.SCORE_TRIPLE[i];
				if (tripleLeft > 1 || tripleLeft == 0) {
					target = GameInfo.SCORE_TRIPLE[i];
					break;
				}
				var doubleLeft = score - GameInfo.SCORE_DOUBLE[i];
				if (doubleLeft > 1 || doubleLeft == 0) {
					target = GameInfo.SCORE_DOUBLE[i];
					break;
				}
				var singleLeft = score - GameInfo.SCORE_SINGLE[i];
				if (singleLeft > 1 || singleLeft == 0) {
					target = GameInfo.SCORE_SINGLE[i];
					break;
				}
			}
		}
		return target;
	}
	
	public int pickZeroOneNumber5Board()
	{
		int score = getPlayerScore();											// 현재 점수
		int target = 320;
		
		if (score >= 110) {
			target = 320;
			return target;
		} else if (score == 50) {
			target = 225;		// 25 + 200
			return target;
		} else if (score <= 40 && score > 5 && score % 2 == 0 && score % 5 == 0) {
			target = 200 + score / 2;
			return target;
		}
		
		// Index 0 is number 25, which has no triple. For a score of 70 the triple and single
		// remainders 70 and 45 fail and the double remainder 20 passes, giving 225.
		var tripleScoreList = new int[] { 0, 60, 45, 30, 15 };
		var doubleScoreList = new int[] { 50, 40, 30, 20, 10 };
		var singleScoreList = new int[] { 25, 20, 15, 10,  5 };
		
		for (int i = 0; i < singleScoreList.Length; i++) {
			var tripleScoreCut = score - tripleScoreList[i];
			var doubleScoreCut = score - doubleScoreList[i];
			var singleScoreCut = score - singleScoreList[i];
			if (tripleScoreCut > 5 && tripleScoreCut <= 40 && tripleScoreCut % 2 == 0 && tripleScoreCut % 5 == 0) {
				target = 300 + tripleScoreList[i] / 3;
				break;
			} else if (singleScoreCut > 5 && singleScoreCut <= 40 && singleScoreCut % 2 == 0 && singleScoreCut % 5 == 0) {
				target = 100 + singleScoreList[i];
				break;
			} else if (doubleScoreCut > 5 && doubleScoreCut <= 40 && doubleScoreCut % 2 == 0 && doubleScoreCut % 5 == 0) {
				target = 200 + doubleScoreList[i] / 2;
				break;
			}
		}
		
		return target;
	}
	
	public void resetIngamePlayerPanel()
	{
		if (changePanelInfo != null) {
			changePanelInfo(-1, 0, 0);
		}
	}
	
	public void setCameraOffset(Vector3 offset)
	{
		var cameraMove = Camera.main.GetComponent<CameraMove>();
		// Without a CameraMove on the main camera nothing is applied or stored; otherwise the
		// offset is clamped to -0.8 to 0.8 horizontally and -0.4 to 1.25 vertically.
		if (cameraMove == null) {
			return;
		}
		
		offset.x = Mathf.Clamp(offset.x, -0.8f, 0.8f);
		offset.y = Mathf.Clamp(offset.y, -0.4f, 1.25f);
		
		cameraMove.resetCamInfo(offset);
		
		cameraOffset = offset;
	}
	
	public Vector3 getCameraOffset()
	{
		return cameraOffset;
	}
	
	public void scoreEffect(int score)
	{
		_effectCenter.scoreEffect(score);
	}
	
	
	private void gameStart(bool isSkip = false)
	{
		SoundManager.Instance.pauseBGM();
		// isSkip is true only for INIT_GAME_NOCAM, the state restartGame sets.
		_introCam.startIntro(isSkip);
	}
	
	public bool skipIntro()
	{
		return _introCam.backKey();
	}
	
	private void checkBoard(float x, float y)
	{
		var wp = Camera.main.ViewportToWorldPoint(new Vector3(x, y, 0));
		var ray = new Ray(wp, Vector3.forward);
		
		Debug.DrawRay(ray.origin, ray.direction * 100f, Color.red);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit)) {
			var center = Vector2.zero;
			Vector2 coord = hit.point;
			
			float angle = Mathf.Atan2(coord.y - center.y, coord.x - center.x) * (180/Mathf.PI);

			float radius = Vector2.Distance(center, coord);
		}
	}
}
