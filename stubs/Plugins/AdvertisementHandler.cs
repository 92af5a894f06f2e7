// Stand-in for the ad plug-in: ad services are not rebuilt. It keeps the ad state and prints
// each change.
using UnityEngine;

public class AdvertisementHandler
{
	public static string state = "disabled";

	public static void EnableAds () { Change("enabled"); }
	public static void ShowAds () { Change("shown"); }
	public static void HideAds () { Change("hidden"); }
	public static void DisableAds () { Change("disabled"); }

	static void Change (string ads) {
		state = ads;
		Debug.Log("Ads " + ads);
	}
}
