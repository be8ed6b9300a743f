/*
 * Turns game actions into event-name strings and sends them to Flurry through a single persistent
 * instance. Awake picks the instance that survives and starts the Flurry session. Callers pass
 * either a raw name or a GVAnalyticsEvent with an optional number. getStringFromEventType turns
 * the enum into a hyphenated string. Every overload ends in LogEvent(string), which only sends
 * when isFromAwake is true.
 */
using UnityEngine;
using Analytics;
using System;

public class GVAnalyticsManager : MonoBehaviour{
	/// <summary>
	/// Names reach Flurry only through the switch in getStringFromEventType, so a new member needs
	/// a case there or it is logged as "unrecognized".
	/// </summary>
	public enum GVAnalyticsEvent{
		// Menu screen Events.
		PlayBtn,
		SettingsBtn,
		RateUsBtn,
		RateUsInGame,
		RateUsYes,
		RateUsNo,
		MoreGamesBtn,
		ExitBtn,
		HelpBtn,
		//Shop Events.
		ShopOpen,
		WatchVideoUnlockLvl,
		WatchVideoEarnCoins,
		// Time based Items 
		PlayerPurchased,
		PlayerSelect,
		VehiclePurchased,
		VehicleSelect,
		WeaponPurchased,
		WeaponSelect,
		ToolPurchased,
		ToolSelect,
		ItemPurchased,
		ItemSelect,
		InAppPurchased,
		//In game Events
		LevelPlay,
		LevelFailed,
		LevelComplete,
		GameModeSelected
	}
	/// <summary>
	/// Both keys are set in the Inspector and are only read once, by StartSession in Awake.
	/// </summary>
	[Header("Flurry Settings")][SerializeField]
	private string FlurryiOSApiKey =  string.Empty;
	[SerializeField]
	private string FlurryAndroidApiKey =  string.Empty ;
	public static GVAnalyticsManager instance = new GVAnalyticsManager ();
	private bool isFromAwake;
	
	/// <summary>
	/// The first scene object replaces the field's initial instance, whose flag is still false; any
	/// later object is destroyed. The session start and the flag are set in both branches.
	/// </summary>
	void Awake ()
	{
		// this if else is here so it does not create multiple Singletons of ads Manager...
		if(!instance.isFromAwake){
			instance = this;
			DontDestroyOnLoad (gameObject);
		}else{
			Destroy (gameObject);
		}
		//New API:
		IAnalytics analytics = MonoSingleton<Flurry>.Instance;
		
		analytics.SetLogLevel (LogLevel.All);
		analytics.StartSession (FlurryiOSApiKey, FlurryAndroidApiKey);
		isFromAwake = true;
	}

	void Start () {
		LogEvent ("GameLaunch");
	}
	
	/// <summary>
	/// The Conditional attribute removes calls to this method outside editor builds.
	/// </summary>
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	void Assert (bool condition, string message, UnityEngine.Object context)
	{
		if (condition)
			return;
		
		Debug.LogError (message, context);
	}
	
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	void AssertNotNull (object target, string message, UnityEngine.Object context)
	{
		
	}

	// Analytics Code 
	public void LogEvent (String EventName)
	{
		
		// The flag is only set by Awake, so the error branch fires when the instance was never
		// woken in a scene.
		if (isFromAwake) {
			IAnalytics analytics = MonoSingleton<Flurry>.Instance;
			analytics.LogEvent (EventName);
		}else{
			print (EventName);
			Debug.LogError ("LOAD SPLASH SCREEN ANALYTICS NOT WORKING...");
		}
	}

	public void LogEvent (GVAnalyticsEvent gvAnalyticsEvent)
	{
		// A zero is passed, so numbered events read like "level-0-play".
		LogEvent (getStringFromEventType (gvAnalyticsEvent, 0));	
	}

	public void LogEvent (GVAnalyticsEvent gvAnalyticsEvent, int number)
	{
		// Negative numbers lose their sign: LevelPlay with -3 gives "level-3-play".
		LogEvent (getStringFromEventType (gvAnalyticsEvent,Mathf.Abs(number)));	
	}

	string getStringFromEventType (GVAnalyticsEvent gvAnalyticsEvent, int number)
	{
		switch (gvAnalyticsEvent) {
		//Menu screen Events.
		case GVAnalyticsEvent.PlayBtn:
			return "play-btn-click";
		case GVAnalyticsEvent.SettingsBtn:
			return "settings-btn-click";
		case GVAnalyticsEvent.RateUsBtn:
			return "rateus-btn-click";
		case GVAnalyticsEvent.MoreGamesBtn:
			return "moregames-btn-click";
		case GVAnalyticsEvent.ExitBtn:
			return "exit-btn-click";
		case GVAnalyticsEvent.HelpBtn:
			return "help-btn-click";
		//Rate us Events
		case GVAnalyticsEvent.RateUsInGame:
			return "rateus-in-game";
		case GVAnalyticsEvent.RateUsYes:
			return "rateus-yes";  
		case GVAnalyticsEvent.RateUsNo:
			return "rateus-no";
			
		//Shop Events.
		case GVAnalyticsEvent.ShopOpen:
			return "shop-open";
		case GVAnalyticsEvent.WatchVideoUnlockLvl:
			return "watch-video-UnlcokLVL";
		case GVAnalyticsEvent.WatchVideoEarnCoins:
			return "watch-video-EarnCoins";
			
		//Player Purchased or selected
		case GVAnalyticsEvent.PlayerPurchased:
			return "player-" + number + "-purchased";
		case GVAnalyticsEvent.PlayerSelect:
			return "player-" + number + "-selected";
		//Vehicle Purchased or selected
		case GVAnalyticsEvent.VehiclePurchased:
			return "vehicle-" + number + "-purchased";
		case GVAnalyticsEvent.VehicleSelect:
			return "vehicle-" + number + "-selected";
		//Weapon Purchased or selected
		case GVAnalyticsEvent.WeaponPurchased:
			return "weapon-" + number + "-purchased";
		case GVAnalyticsEvent.WeaponSelect:
			return "weapon-" + number + "-selected";
		//Tool Purchased or selected
		case GVAnalyticsEvent.ToolPurchased:
			return "tool-" + number + "-purchased";
		case GVAnalyticsEvent.ToolSelect:
			return "tool-" + number + "-selected";
		//Item Purchased or selected
		case GVAnalyticsEvent.ItemPurchased:
			return "item-" + number + "-purchased";
		case GVAnalyticsEvent.ItemSelect:
			return "item-" +number + "-selected";
		//In Apps Purchased or selected
		case GVAnalyticsEvent.InAppPurchased:
			return "iap-bundle-" + number + "-purchased";	
			
			
			
		//Ingame Events
		case GVAnalyticsEvent.LevelPlay:
			return "level-" + number + "-play";
		case GVAnalyticsEvent.LevelFailed:
			return "level-" + number + "-failed";
		case GVAnalyticsEvent.LevelComplete:
			return "level-" + number + "-complete";
		case GVAnalyticsEvent.GameModeSelected:
			return "gamemode-" + number + "-selected";
		// Every declared member has a case, so only an int cast to the enum outside its range gets
		// here.
		default:
			return "unrecognized";
		}
	}
}
