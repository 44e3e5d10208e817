// Stand-in for AdMob: keeps which ad would show (banner, middle, interstitial) and prints each change.
using UnityEngine;

public class AdmobManager : Service<AdmobManager>
{
	public bool isBannerShown { get; private set; }
	public bool isMiddleShown { get; private set; }
	public int interCount { get; private set; }

	public void createAd() { }
	public void showBanner() { setBanner(true); }
	public void hideBanner() { setBanner(false); }
	public void showMiddle() { setMiddle(true); }
	public void hideMiddle() { setMiddle(false); }

	public void showInter()
	{
		interCount++;
		Debug.Log("[ad] interstitial");
	}

	private void setBanner(bool show)
	{
		if (isBannerShown != show) Debug.Log("[ad] banner " + (show ? "shown" : "hidden"));
		isBannerShown = show;
	}

	private void setMiddle(bool show)
	{
		if (isMiddleShown != show) Debug.Log("[ad] middle " + (show ? "shown" : "hidden"));
		isMiddleShown = show;
	}
}
