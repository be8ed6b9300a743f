/*
 * Opens the app's store page through a market URL built from the app identifier.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class GVNativeRateUs{
	[DllImport ("__Internal")]
	private static extern void _openRateUs ();

	public static void openNativeRateUs ()
	{
		Application.OpenURL ("market://details?id=" + Application.identifier);
	}
}
