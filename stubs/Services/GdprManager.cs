// Stand-in for the GDPR region module: the region comes from the setting GDPR_REGION (unset: not a GDPR region), never from a server; the player's answer is kept in persistentDataPath/gdpr.
using System;
using System.IO;
using UnityEngine;

public class GdprManager : Service<GdprManager>
{
	public bool isGdprIpChecking;
	public bool isGdprPopOn;
	public bool isGDPROptionBtnOn;

	/// <summary>
	/// GDPR_REGION=yes: a GDPR region; checking: the lookup is still running. Either asks until the player has answered.
	/// </summary>
	public void checkGdprOn()
	{
		string region = Environment.GetEnvironmentVariable("GDPR_REGION");
		bool answered = File.Exists(answerPath);
		isGdprIpChecking = region == "checking" && !answered;
		isGdprPopOn = region == "yes" && !answered;
		isGDPROptionBtnOn = region == "yes";
	}

	public void setConsent(bool consent)
	{
		File.WriteAllText(answerPath, consent ? "agreed" : "refused");
		isGdprIpChecking = isGdprPopOn = false;
		Debug.Log("[gdpr] " + (consent ? "agreed" : "refused"));
	}

	private static string answerPath { get { return Path.Combine(Application.persistentDataPath, "gdpr"); } }
}
