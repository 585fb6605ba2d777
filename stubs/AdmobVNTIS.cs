// Stand-in for the AdMob plug-in (AdmobVNTIS, AdmobVNTIS_Interstitial): no ad network. It writes what
// it shows to the output and keeps whether the banner shows and how many interstitials were shown.
using UnityEngine;

public class AdmobVNTIS {
	public static bool bannerShown;

	public static void _showBanner () {
		bannerShown = true;
		Debug.Log("AdMob: banner shown");
	}

	public static void _hideBanner () {
		bannerShown = false;
		Debug.Log("AdMob: banner hidden");
	}
}

public class AdmobVNTIS_Interstitial {
	static readonly AdmobVNTIS_Interstitial instance = new AdmobVNTIS_Interstitial();
	public static int shown;

	public static AdmobVNTIS_Interstitial _get () {
		return instance;
	}

	public static void _showInterstitialImmediately () {
		shown++;
		Debug.Log("AdMob: interstitial shown");
	}
}
