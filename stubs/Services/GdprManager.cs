// Stand-in for the GDPR region module: the region comes from the setting GDPR_REGION (unset: not a GDPR region), never from a server.
using System;

public class GdprManager : Service<GdprManager>
{
	public bool isGdprIpChecking;
	public bool isGdprPopOn;
	public bool isGDPROptionBtnOn;

	/// <summary>
	/// GDPR_REGION=yes: a GDPR region whose player has not answered yet; checking: the lookup is still running.
	/// </summary>
	public void checkGdprOn()
	{
		string region = Environment.GetEnvironmentVariable("GDPR_REGION");
		isGdprIpChecking = region == "checking";
		isGdprPopOn = region == "yes";
		isGDPROptionBtnOn = isGdprPopOn;
	}
}
