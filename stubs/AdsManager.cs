// Stand-in for the ad, rating and store services, which are not rebuilt here: each call only logs
// what it would show.
using UnityEngine;

public class AdsManager {
	public static AdsManager instance = new AdsManager();

	public void HideBanner() { Debug.Log("Ads: banner hidden"); }
	public void ShowChartBoost() { Debug.Log("Ads: ChartBoost ad"); }
	public void ShowUnityAd() { Debug.Log("Ads: Unity ad"); }
	public void ShowAppLovin() { Debug.Log("Ads: AppLovin ad"); }
	public void ShowInterstitial() { Debug.Log("Ads: interstitial ad"); }
	public void RateUs() { Debug.Log("Ads: store rating page"); }
	public void MoreApps() { Debug.Log("Ads: store more apps page"); }
}
