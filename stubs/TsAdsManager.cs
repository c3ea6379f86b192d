// A plain stand-in for the ad manager (AdMob banners and interstitials, Unity Ads, Chartboost and the
// store's rate page) and for Unity Ads' Advertisement: no ad network is reached; each call prints
// what it stands for, and a placeholder ad is always ready.
using UnityEngine;

public class TsAdsManager : MonoBehaviour {
	public static void InitializeAdmobInterstitial() { print("TsAdsManager.InitializeAdmobInterstitial"); }
	public static void HideAdmob() { print("TsAdsManager.HideAdmob"); }
	public static void ShowAdmobInterstitial() { print("TsAdsManager.ShowAdmobInterstitial"); }
	public static void VisibleAdmob() { print("TsAdsManager.VisibleAdmob"); }
	public static void ShowUnityAd() { print("TsAdsManager.ShowUnityAd"); }
	public static void ShowChartboost() { print("TsAdsManager.ShowChartboost"); }
	public static void RateUs() { print("TsAdsManager.RateUs"); }
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady() { return true; }
	}
}
