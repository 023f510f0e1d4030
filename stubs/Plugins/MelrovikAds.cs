// Ad and analytics plug-in stand-in: the real SDK is not to be had. Each call is written to the log (Debug.Log);
// no ad is shown and no reward is granted, so the callback is never called.
using UnityEngine;

namespace SelteMex
{
	// Internal, as the callback interface it takes is.
	static class MelrovikAds
	{
		public static void logScreen(string screen) { Debug.Log("MelrovikAds.logScreen: " + screen); }
		public static void destroyBanners() { Debug.Log("MelrovikAds.destroyBanners"); }
		public static void showVideoAd(IuserInIcentivizedCallback callback) { Debug.Log("MelrovikAds.showVideoAd"); }
		public static void getInterestitial(string tag) { Debug.Log("MelrovikAds.getInterestitial: " + tag); }
	}
}
