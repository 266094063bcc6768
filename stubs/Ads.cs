// Plain stand-ins for the AdMob, Chartboost and Vungle SDKs: no ad network is reachable here, so
// nothing is ever loaded, cached or available, and each start or show call prints one line.
using System;

namespace NewAdmob {

	public class Interstitial {
		public bool IsLoaded () {
			return false;
		}
	}

	public static class Admob {
		public static Interstitial Interstitial = new Interstitial();

		public static void BannerStart (string unitId) {
			Console.WriteLine("ad: AdMob banner start");
		}

		public static void InterstitialStart (string unitId) {
			Console.WriteLine("ad: AdMob interstitial start");
		}

		public static void ShowInterstitial () {
			Console.WriteLine("ad: AdMob interstitial");
		}

		public static void ShowExitInterstitial () {
			Console.WriteLine("ad: AdMob exit interstitial");
		}
	}
}

public static class ChartBoostAndroid {
	public static void init (string appId, string appSignature) {
		Console.WriteLine("ad: Chartboost init");
	}

	public static void onStart () {
		Console.WriteLine("ad: Chartboost start");
	}

	public static void cacheInterstitial (string location) {
		Console.WriteLine("ad: Chartboost cache interstitial");
	}

	public static bool hasCachedInterstitial (string location) {
		return false;
	}

	public static void showInterstitial (string location) {
		Console.WriteLine("ad: Chartboost interstitial");
	}
}

public static class VungleManager {
	public static void StartSDK (string appId) {
		Console.WriteLine("ad: Vungle start");
	}

	public static bool isAvailable () {
		return false;
	}

	public static void ShowInterstitial () {
		Console.WriteLine("ad: Vungle interstitial");
	}
}
