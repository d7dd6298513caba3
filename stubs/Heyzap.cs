// A stand-in for the Heyzap ad SDK, not the SDK: it shows no ad and prints what it was asked.
using UnityEngine;

public class HeyzapAds {
	public static void start (string publisherId, int options) {
		Debug.Log ("Heyzap: start " + publisherId);
	}
}

public class HZInterstitialAd {
	public static void fetch (string tag) {
		Debug.Log ("Heyzap: fetch interstitial " + tag);
	}

	public static void show (string tag) {
		Debug.Log ("Heyzap: show interstitial " + tag);
	}
}
