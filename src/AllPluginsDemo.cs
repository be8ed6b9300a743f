using Heyzap;
using System.Collections;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using Analytics;
using GUtility;

/// <summary>
/// Sample screen that drives the ad and analytics managers and shows callback states in three
/// labels that hide themselves after three seconds.
/// </summary>
public class AllPluginsDemo : MonoBehaviour {
	public Text TotalCoins;
	public Text _bannerCallbackTxt, _interstitialcallbackTxt, _IncentiveCallbackTxt;
	Coroutine bannerHideCR, interstitialHideCR;

 void Start () {
		// Coins live in PlayerPrefs under "totalcoins"; a missing key reads as 0.
		TotalCoins.text = string.Empty + PlayerPrefs.GetInt ("totalcoins", 0);
		_bannerCallbackTxt.gameObject.SetActive (false);
		_interstitialcallbackTxt.gameObject.SetActive (false);
		_IncentiveCallbackTxt.gameObject.SetActive (false);
	}
		
	/// <summary>
	/// Unsubscribing here pairs with OnEnable, so the static events never call into a disabled or
	/// destroyed screen.
	/// </summary>
	void OnDisable (){
		GVAdsManager.onBannerCallback -= GVAdsManager_onBannerCallback;
		GVAdsManager.onInterstitialCallback -= GVAdsManager_onInterstitialCallback;
	}

	void OnEnable (){
		GVAdsManager.onBannerCallback += GVAdsManager_onBannerCallback;
		GVAdsManager.onInterstitialCallback+= GVAdsManager_onInterstitialCallback;
	}

	void GVAdsManager_onBannerCallback (string adState, string adTag){
		_bannerCallbackTxt.gameObject.SetActive (true);
		_bannerCallbackTxt.text = "Banner Ad State " + adState;
		// A new callback stops the label's earlier hide coroutine, so each message shows for its
		// full three seconds.
		if (bannerHideCR != null) StopCoroutine (bannerHideCR);
		bannerHideCR = StartCoroutine ("hideTxtLabelCR",_bannerCallbackTxt);
	}

	void GVAdsManager_onInterstitialCallback (string adState, string adTag){
		_interstitialcallbackTxt.gameObject.SetActive (true);
		_interstitialcallbackTxt.text = "Interstitial Ad State " + adState;
		if (interstitialHideCR != null) StopCoroutine (interstitialHideCR);
		interstitialHideCR = StartCoroutine ("hideTxtLabelCR",_interstitialcallbackTxt);
	}

	void Update () {
	}

	public void ShowBanner() {
		// Display a normal banner on the bottom edge of the device.
		GVAdsManager.instance.ShowBanner();
	}

	public void HideBannerAd() {
		GVAdsManager.instance.HideBanner();
	}

	public void showInterstitial(){
		// Display a normal Interstitial on full screen. 
		GVAdsManager.instance.ShowInterstitial();
	}

	public void showChartboostInterstitial(){
		// Display a normal Interstitial on full screen. 
		GVAdsManager.instance.showChartboostInterstitial(GVAdsManager.GVCBLocation.LevelBtnClick);
	}

	public void showInterstitialCallbacks(){
		// Display a normal Interstitial on full screen.
		GVAdsManager.instance.ShowInterstitial( delegate(string adState, string adTag) {
			if(adState == "hide"){
				// you can pause your game here if user is back from interstitial or stop playing music that is running by beckground music. 
				// HideCallback ( Show Reward to user in different caase if he dosen't recieved rewards or whatever you want.
				//Sample Code for showing rewarded User or changing alues of pause mennu etc.
			}else if(adState == "failed"){
				// Failed ...
			}
		});
	}

	public void showRewardedVideo(){
		// The callback runs for both complete and incomplete results; only a complete one pays.
		GVAdsManager.instance.ShowRewardedVideo( delegate(string adState, string adTag) {
			if (adState != "incentivized_result_complete") return;
			//Sample Code for showing rewarded User or changing alues of pause mennu etc.
			Debug.Log("You got 100 coins reward");
			// Example: a stored total of 250 becomes 350, then is saved and shown.
			int coins = PlayerPrefs.GetInt("totalcoins",0);
			coins = coins + 100;
			PlayerPrefs.SetInt("totalcoins", coins);
			TotalCoins.text = string.Empty + coins;
		});
	}

	public void showMediationTestSuit(){
		GVAdsManager.instance.TestSuite();
	}

	//Analytics Samples.
	public void LogEventButtonclicked() {
	}

	public void LogEventEnumHelp() {
		GVAnalyticsManager.instance.LogEvent (GVAnalyticsManager.GVAnalyticsEvent.HelpBtn);
	
	}

	public void LogEventEnumLevel() {
		GVAnalyticsManager.instance.LogEvent (GVAnalyticsManager.GVAnalyticsEvent.LevelPlay,1);
	}
	public void openRateUs(){
		GVNativeRateUs.openNativeRateUs();
	}
	/// <summary>
	/// Started by name so StartCoroutine can pass the label as its single argument.
	/// </summary>
	IEnumerator hideTxtLabelCR(Text lbl){
		yield return new WaitForSeconds(3);
		lbl.gameObject.SetActive (false);
	}
}
