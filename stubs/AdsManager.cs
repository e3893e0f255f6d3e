// Stand-in of the ads service: prints the ad it would show, none once ads are removed
// (kept in PreviewLabs.PlayerPrefs "adsRemoved").
using UnityEngine;

public class AdsManager : SingeltonBase<AdsManager> {

	public void DisplayAd () {
		Show ("interstitial");
	}

	public void ShowMopubAdOnMainMenu () {
		Show ("main menu");
	}

	public void removeAds () {
		PreviewLabs.PlayerPrefs.SetBool ("adsRemoved", true);
		PreviewLabs.PlayerPrefs.Flush ();
	}

	void Show (string kind) {
		if (!PreviewLabs.PlayerPrefs.GetBool ("adsRemoved"))
			EngineHost.Print ("ad: " + kind);
	}
}
