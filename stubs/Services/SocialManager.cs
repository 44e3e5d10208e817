// Stand-in for Play Games (sign-in, achievements, leaderboards, real-time rooms) and the billing plug-in: signed out at start, billing always unpaid.
using System.Collections.Generic;
using UnityEngine;

public class SocialManager : Service<SocialManager>
{
	public bool _isFirst = true;
	public bool isSendReady;
	public bool isRecvReady;

	public bool isSignedIn { get; private set; }
	public string screenName { get; private set; }
	public readonly HashSet<string> achievements = new HashSet<string>();
	public readonly Dictionary<string, int> leaderboards = new Dictionary<string, int>();

	public void sendScreenName(string name) { screenName = name; }

	public void getInappPrices() { }

	public void inappRestore() { }

	public void GameStartWithCache() { }

	public void SubmitLeaderboard(string id, int score) { leaderboards[id] = score; }

	public void UnlockAchievement(string id) { achievements.Add(id); }

	public void sendDartType() { }
	public void SendReady() { isSendReady = true; }
	public void SendRematch() { }
	public void LeftRoom() { }
	public void SendGameClear() { }
	public void SendGameOver() { }
	public void sendDartInfo(Vector3 pos, int score, int multiple) { }
}
