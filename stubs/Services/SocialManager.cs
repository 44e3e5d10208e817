// Stand-in for Play Games (sign-in, achievements, leaderboards, real-time rooms) and the billing plug-in: signed out at start, billing always unpaid.
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class SocialManager : Service<SocialManager>
{
	public bool _isFirst = true;
	public bool isSendReady;
	public bool isRecvReady;

	public bool isSignedIn { get; private set; }
	public readonly HashSet<string> achievements = new HashSet<string>();
	public readonly Dictionary<string, int> leaderboards = new Dictionary<string, int>();

	// Analytics screen names go nowhere here.
	public void sendScreenName(string name) { }

	public void getInappPrices() { }

	// The store answers every purchase unpaid, as a cancel.
	public void inappBuy() { Game.Instance.isInappCancel = true; }

	public void inappRestore() { }

	// Sign-in is cached on the phone and the cloud saved game kept in files under
	// persistentDataPath/playgames (there is no server); achievements and leaderboards by GPGSIDs id.
	private static readonly Dictionary<string, string> ids = new Dictionary<string, string>
	{
		{ "ACHIEVEMENT_3STAR_ID", GPGSIDs.achievement_get_3_stars },
		{ "ACHIEVEMENT_60STAR_ID", GPGSIDs.achievement_get_60_stars },
		{ "ACHIEVEMENT_600STAR_ID", GPGSIDs.achievement_get_600_stars },
		{ "ACHIEVEMENT_1300STAR_ID", GPGSIDs.achievement_get_1300_stars },
		{ "ACHIEVEMENT_1WIN_ID", GPGSIDs.achievement_multiplayer_1_win },
		{ "ACHIEVEMENT_10WIN_ID", GPGSIDs.achievement_multiplayer_10_win },
		{ "ACHIEVEMENT_100WIN_ID", GPGSIDs.achievement_multiplayer_100_win },
		{ "ACHIEVEMENT_301_SIX_ID", GPGSIDs.achievement_classic_301_six_shot_win },
		{ "ACHIEVEMENT_501_TEN_ID", GPGSIDs.achievement_classic_501_ten_shot_win },
		{ "ACHIEVEMENT_COUNT_400_ID", GPGSIDs.achievement_classic_count_up_400_score },
		{ "ACHIEVEMENT_CRIKET_200_ID", GPGSIDs.achievement_classic_cricket_200_score },
		{ "ACHIEVEMENT_HARF_100_ID", GPGSIDs.achievement_classic_half_it_100_score },
		{ "ACHIEVEMENT_RTC_24_ID", GPGSIDs.achievement_round_the_clock_24_shot_win },
		{ "LEADERBOARD_STAR_COUNT_ID", GPGSIDs.leaderboard_stage_rank },
		{ "LEADERBOARD_WIN_COUNT_ID", GPGSIDs.leaderboard_multiplayer_rank },
	};

	private static string playGamesFile(string name)
	{
		string dir = Path.Combine(Application.persistentDataPath, "playgames");
		Directory.CreateDirectory(dir);
		return Path.Combine(dir, name);
	}

	public void GameStartWithCache() { if (File.Exists(playGamesFile("account"))) SignIn(); }

	public void SignIn()
	{
		isSignedIn = true;
		File.WriteAllText(playGamesFile("account"), "player");
		Debug.Log("[play games] signed in");
		PlayerInfo.Instance.isSignin = true;
		if (File.Exists(playGamesFile("savedgame"))) PlayerInfo.Instance.readSavedData(File.ReadAllBytes(playGamesFile("savedgame")));
		saveGame();
	}

	public void SignOut()
	{
		isSignedIn = false;
		File.Delete(playGamesFile("account"));
		Debug.Log("[play games] signed out");
		PlayerInfo.Instance.isSignin = false;
	}

	// The saved game goes up on sign-in and whenever the app goes to the background.
	void OnApplicationPause(bool pause) { if (pause && isSignedIn) saveGame(); }

	private void saveGame() { File.WriteAllBytes(playGamesFile("savedgame"), PlayerInfo.Instance.getSavedData()); }

	public void SubmitLeaderboard(string id, int score)
	{
		int best;
		leaderboards.TryGetValue(ids[id], out best);
		leaderboards[ids[id]] = Mathf.Max(best, score);
		Debug.Log("[play games] leaderboard " + ids[id] + " " + score);
	}

	public void UnlockAchievement(string id)
	{
		achievements.Add(ids[id]);
		Debug.Log("[play games] achievement unlocked " + ids[id]);
		PlayerInfo.Instance.callbackAchievement(id);
	}

	// Play Games' own screens; signed out, they ask to sign in first.
	public void ShowAchievements()
	{
		if (!isSignedIn) SignIn();
		else Debug.Log("[play games] achievements: " + string.Join(", ", achievements));
	}

	public void ShowLeaderboards()
	{
		if (!isSignedIn) SignIn();
		else Debug.Log("[play games] leaderboards: " + string.Join(", ", leaderboards));
	}

	// Real-time room with one peer: a quick match waits for the peer to join (the host or a test says
	// so, who throws first and the peer's national code), then both sides exchange messages in one
	// byte format, this side's national code first.
	public enum Msg : byte { DART, DART_TYPE, READY, REMATCH, GAME_CLEAR, GAME_OVER, LEFT, NATION }

	public bool isInRoom { get; private set; }
	public readonly List<byte[]> sent = new List<byte[]>();
	private bool _isConnecting;
	private bool _isSendRematch;
	private bool _isRecvRematch;
	private int _peerResult;

	public void StartQuickGame() { _isConnecting = true; }

	public void OnPeerJoined(bool peerFirst, string peerNationalCode = null)
	{
		if (!_isConnecting) return;
		_isConnecting = false;
		isInRoom = true;
		_isFirst = !peerFirst;
		_isSendRematch = _isRecvRematch = false;
		_peerResult = 0;
		PlayerInfo.Instance.enemyNationalCode = peerNationalCode;
		send(Write(Msg.NATION, code: PlayerInfo.Instance.nationalCode));
		UIScreenController.Instance.closePopup("WaitPopup");
		UIScreenController.Instance.pushScreen("IngameUI");
	}

	public void OnInvitationReceived() { UIScreenController.Instance.showInvite(); }

	public void sendDartType() { send(Write(Msg.DART_TYPE, Vector3.zero, (int)PlayerInfo.Instance.dartType)); }
	public void SendReady() { isSendReady = true; send(Write(Msg.READY)); }
	public void SendRematch() { send(Write(Msg.REMATCH)); _isSendRematch = true; rematch(); }
	public void SendGameClear() { send(Write(Msg.GAME_CLEAR)); }
	public void SendGameOver() { send(Write(Msg.GAME_OVER)); }
	public void sendDartInfo(Vector3 pos, int score, int multiple) { send(Write(Msg.DART, pos, score, multiple)); }

	public void LeftRoom()
	{
		send(Write(Msg.LEFT));
		isInRoom = _isConnecting = false;
	}

	public void OnRealTimeMessageReceived(byte[] data)
	{
		if (!isInRoom) return;
		Vector3 pos;
		int score, multiple;
		switch (Read(data, out pos, out score, out multiple))
		{
			case Msg.DART: Game.Instance.shootDart(pos, score == 255 ? 255 : multiple * 100 + score); break;
			case Msg.DART_TYPE: PlayerInfo.Instance.dartTypeEnemy = (PlayerInfo.DartType)score; break;
			case Msg.READY: isRecvReady = true; break;
			case Msg.REMATCH: _isRecvRematch = true; rematch(); break;
			case Msg.GAME_CLEAR: finish(-1); break;
			case Msg.GAME_OVER: finish(1); break;
			case Msg.LEFT:
				isInRoom = false;
				Toast.Message(Strings.Get(StringID.ENEMY_LEFT_ROOM));
				finish(1);
				break;
		}
	}

	// The peer's word ends a match still running here: it lost (out of time, or left) or won.
	// It is held until the game can take it, in a turn with no dart in the air; the intro and the
	// start banner go on meanwhile, the banner without waiting for the READY of a peer who is done.
	private void finish(int isWin)
	{
		if (Game.Instance.gameState != Game.GameState.FINISH) _peerResult = isWin;
	}

	void Update()
	{
		if (_peerResult == 0) return;
		Game.GameState state = Game.Instance.gameState;
		if (state == Game.GameState.INIT_GAME || state == Game.GameState.INIT_GAME_NOCAM) isRecvReady = true;
		if (state == Game.GameState.FINISH || Game.Instance.gameMode != Game.GameMode.MULTI) _peerResult = 0;
		if (state != Game.GameState.READY_FIRE || _peerResult == 0) return;
		Game.Instance.isWin = _peerResult;
		Game.Instance.gameState = Game.GameState.FINISH;
		UIScreenController.Instance.pushPopup("GameshotPopup");
		_peerResult = 0;
	}

	private void rematch()
	{
		if (!_isSendRematch || !_isRecvRematch) return;
		_isSendRematch = _isRecvRematch = false;
		UIScreenController.Instance.closePopup("ResultPopup");
		UIScreenController.Instance.refreshScreen();
	}

	private void send(byte[] data)
	{
		if (!isInRoom) return;
		sent.Add(data);
		Debug.Log("[room] sent " + Describe(data));
	}

	// The kind; for a dart then x, y, z (big-endian floats), the score (255: bust) and the multiple;
	// for the dart type, the type (carried as score); for the nation, the code in ASCII.
	public static byte[] Write(Msg kind, Vector3 pos = default(Vector3), int score = 0, int multiple = 0, string code = null)
	{
		List<byte> data = new List<byte> { (byte)kind };
		if (kind == Msg.DART)
		{
			data.AddRange(SBUtils.GetByte(pos.x));
			data.AddRange(SBUtils.GetByte(pos.y));
			data.AddRange(SBUtils.GetByte(pos.z));
		}
		if (kind == Msg.DART || kind == Msg.DART_TYPE) data.Add((byte)score);
		if (kind == Msg.DART) data.Add((byte)multiple);
		if (kind == Msg.NATION) data.AddRange(Encoding.ASCII.GetBytes(code ?? ""));
		return data.ToArray();
	}

	public static Msg Read(byte[] data, out Vector3 pos, out int score, out int multiple)
	{
		Msg kind = (Msg)data[0];
		pos = kind == Msg.DART ? new Vector3(readFloat(data, 1), readFloat(data, 5), readFloat(data, 9)) : Vector3.zero;
		score = kind == Msg.DART ? data[13] : kind == Msg.DART_TYPE ? data[1] : 0;
		multiple = kind == Msg.DART ? data[14] : 0;
		return kind;
	}

	private static float readFloat(byte[] data, int at)
	{
		byte[] bytes = new byte[4];
		System.Array.Copy(data, at, bytes, 0, 4);
		return SBUtils.GetFloat(bytes);
	}

	public static string Describe(byte[] data)
	{
		Vector3 pos;
		int score, multiple;
		Msg kind = Read(data, out pos, out score, out multiple);
		if (kind == Msg.NATION) return "NATION " + Encoding.ASCII.GetString(data, 1, data.Length - 1);
		if (kind == Msg.DART) return string.Format("DART at ({0:0.00}, {1:0.00}) score {2} x{3}", pos.x, pos.y, score, multiple);
		return kind == Msg.DART_TYPE ? "DART_TYPE " + (PlayerInfo.DartType)score : kind.ToString();
	}
}
