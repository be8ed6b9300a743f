using UnityEngine;
using Heyzap;
using ChartboostSDK;

/// <summary>
/// Single persistent wrapper over Heyzap and Chartboost calls that reports ad states through static
/// events and pauses game audio while ads play.
/// </summary>
public class GVAdsManager : MonoBehaviour{
	public enum AdMobBannerPosition{BOTTOM,TOP};
	public string HeyzapPubID;
	public AdMobBannerPosition bannerPosition;
	public bool showBannerAd = true;
	public bool onTestSuit;
	/// <summary>
	/// Built with new only so Awake can read isFromAwake on it before a scene object exists; its
	/// flag starts false, so the first Awake claims the slot.
	/// </summary>
	public static GVAdsManager instance = new GVAdsManager ();
	private bool isFromAwake;
	
	public enum GVCBLocation {Quit,Settings,PlayBtn,Controls,LevelBtnClick,LevelComplete,LevelFail,Pause}
	private static OnRewardedComplete onrewardedComplete;

	//Callback Functionality.
	public delegate void InterstitialCallBack (string adState, string adTag);
	public static event InterstitialCallBack onInterstitialCallback;
	
	public delegate void BannerCallBack (string adState, string adTag);
	public static event BannerCallBack onBannerCallback;

	public delegate void OnRewardedComplete (string adState, string adTag);

	/// <summary>
	/// The first object to wake becomes the instance and survives scene loads; later copies see the
	/// flag already set and destroy themselves.
	/// </summary>
	void Awake(){
		// this if else is here so it does not create multiple Singletons of ads Manager...
		if (!instance.isFromAwake) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy (gameObject);
		}
		// Also set on copies that are being destroyed.
		isFromAwake = true;
	}

	void Start ()
	{
		// The SDK is started before any banner, test suite or listener call that follows.
		HeyzapAds.Start(HeyzapPubID, HeyzapAds.FLAG_NO_OPTIONS);
		if (showBannerAd) {
			ShowBanner ();
		}
		if (onTestSuit) {
			TestSuite ();
		}
		InterstitialCallbackSetup ();
		BannerCallbackSetup ();
	}
	/// <summary>
	/// Only the scene instance has isFromAwake set; calls on the placeholder log an error and do
	/// nothing.
	/// </summary>
	bool checkAndLogError ()
	{
		if (!isFromAwake) {
			Debug.LogError ("LOAD SPLASH SCREEN ADMANAGER NOT WORKING...");
		}
		return   isFromAwake;
	}
	//Outside calls
	public void TestSuite ()
	{
		if (checkAndLogError ())
			HeyzapAds.ShowMediationTestSuite ();
	}


	public void ShowBanner ()
	{
		if (checkAndLogError ()) {
			HZBannerShowOptions show = new HZBannerShowOptions ();
			// Maps the inspector enum to the position strings the banner options take.
			switch (bannerPosition) {
			case AdMobBannerPosition.BOTTOM:
				show.Position = "bottom";
				break;
				
			case AdMobBannerPosition.TOP:
				show.Position = "top";
				break;
				
			default:
				break;
			}
			HZBannerAd.ShowWithOptions (show);
		}
	}

	public void HideBanner ()
	{
		if (checkAndLogError ())
			HZBannerAd.Hide ();
	}

	public void ShowInterstitial ()
	{
		if (checkAndLogError ())
			HZInterstitialAd.Show ();
	}
	
	/// <summary>
	/// The parameter hides the static event of the same name, so this listener reports to the
	/// passed delegate only, until the ad hides or fails.
	/// </summary>
	public void ShowInterstitial (InterstitialCallBack onInterstitialCallback)
	{
		if (checkAndLogError ()) {
			// This replaces the listener set in InterstitialCallbackSetup until the ad hides or
			// fails; then that listener is set again, so the static event fires for later ads.
			HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag) {
				if (onInterstitialCallback != null) {
					onInterstitialCallback (adState, adTag);
				}
				if (adState.Equals ("show")) {
					
					AudioListener.pause = true;
					//handle here the enable disable pause listner if it is not working properly
					
				}
				if (adState.Equals ("hide")) {
					AudioListener.pause = false;
					
					InterstitialCallbackSetup ();
				}
				if (adState.Equals ("click")) {
					// The ad has been clicked.
				}
				if (adState.Equals ("failed")) {
					
					InterstitialCallbackSetup ();
				}
				if (adState.Equals ("available")) {
					
				}
				if (adState.Equals ("fetch_failed")) {
					
				}
				
				if (adState.Equals ("audio_starting")) {
					// When an Inter Ads start then App Audio Starling set Inactive.
					AudioListener.pause = true;
					
				}
				
				if (adState.Equals ("audio_finished")) {
					AudioListener.pause = false;
					
				}
			};
			HZInterstitialAd.SetDisplayListener (listener);
			HZInterstitialAd.Show ();
		}
	}

	public bool isRewardedAvailable ()
	{
		return HZIncentivizedAd.IsAvailable ();
	}

	public void ShowRewardedVideo (OnRewardedComplete rewardedcallback)
	{
		// Does nothing when no rewarded ad is ready, so the callback never runs in that case.
		if (checkAndLogError () && HZIncentivizedAd.IsAvailable ()) {
			print ("Available");
			// Audio is paused before showing and resumed on a result, on hide or on failure.
			AudioListener.pause = true;
			// A new listener replaces the previous one on every call.
			HZIncentivizedAd.SetDisplayListener (delegate(string adState, string adTag) {
				if (adState.Equals ("incentivized_result_complete")) {
					rewardedcallback (adState, adTag);
					AudioListener.pause = false;
				}
				if (adState.Equals ("incentivized_result_incomplete")) {
					rewardedcallback (adState, adTag);
					AudioListener.pause = false;
				}
				if (adState.Equals ("hide") || adState.Equals ("failed")) {
					AudioListener.pause = false;
				}
			});
			HZIncentivizedAd.Show ();
		}
	}
	//ChartBoost
	public void showChartboostInterstitial (GVCBLocation gvCBLocation)
	{
		if (checkAndLogError ()) {
			Chartboost.showInterstitial (getCBLocationFromGVLocation (gvCBLocation));
		}
	}
	/// <summary>
	/// Mostly a one-to-one mapping; Controls maps to ControlsBtn, and anything unmatched falls back
	/// to Default.
	/// </summary>
	CBLocation getCBLocationFromGVLocation (GVCBLocation gvCBLocation)
	{
		switch (gvCBLocation) {
		case GVCBLocation.Quit:
			return CBLocation.Quit;
			
		case GVCBLocation.Settings:
			return CBLocation.Settings;
			
		case GVCBLocation.PlayBtn:
			return CBLocation.PlayBtn;
			
		case GVCBLocation.Controls:
			return CBLocation.ControlsBtn;
			
		case GVCBLocation.LevelBtnClick:
			return CBLocation.LevelBtnClick;
			
		case GVCBLocation.LevelComplete:
			return CBLocation.LevelComplete;
			
		case GVCBLocation.LevelFail:
			return CBLocation.LevelFail;
			
		case GVCBLocation.Pause:
			return CBLocation.Pause;
			
		default:
			return CBLocation.Default;
			
		}
	}

	/// <summary>
	/// Default interstitial listener: forwards every state to the static event and pauses audio
	/// between show/hide and audio start/finish.
	/// </summary>
	void InterstitialCallbackSetup ()
	{
		HZInterstitialAd.AdDisplayListener showListener = delegate(string adState, string adTag) {
			if (onInterstitialCallback != null) {
				onInterstitialCallback(adState,adTag);
			}
			if (adState.Equals ("show")) {
				AudioListener.pause = true;
				//handle here the enable disable pause listner if it is not working properly
			}
			if (adState.Equals ("hide")) {
				AudioListener.pause = false;
			}

			if (adState.Equals ("click")) {
				// The ad has been clicked.
			}
			if (adState.Equals ("failed")) {
			}
			if (adState.Equals ("available")) {
			}
			if (adState.Equals ("fetch_failed")) {
			}

			if (adState.Equals ("audio_starting")) {
				// When an Inter Ads start then App Audio Starting set Inactive.
				AudioListener.pause = true;
			}
			if (adState.Equals ("audio_finished")) {
				AudioListener.pause = false;
			}
		};
		HZInterstitialAd.SetDisplayListener (showListener);
	}
	
	/// <summary>
	/// Forwards every banner state to the static event when it has subscribers.
	/// </summary>
	void BannerCallbackSetup ()
	{
		HZBannerAd.AdDisplayListener bannerListener = delegate(string adState, string adTag) {
			if (onBannerCallback != null) {
				onBannerCallback(adState,adTag);
			}
			if(adState == "loaded")
			{
			}
			if(adState == "error")
			{
			}
			if(adState == "click")
			{
			}
		};
		HZBannerAd.SetDisplayListener (bannerListener);
	}
}
