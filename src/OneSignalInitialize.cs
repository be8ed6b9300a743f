using UnityEngine;

/// <summary>
/// Starts OneSignal push on scene start and shows notifications even while the app is in focus.
/// </summary>
public class OneSignalInitialize : MonoBehaviour {
	public string appId = "ONESIGNAL APP ID";
	// Use this for initialization
	void Start () {
		OneSignal.StartInit (appId).HandleNotificationOpened (HandleNotificationOpened).EndInit ();
		OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
	}
	private static void HandleNotificationOpened (OSNotificationOpenedResult result) {
		// Do something when the notification is tapped.
	}
}
