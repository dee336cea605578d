// Stand-in for the ad service: there is no ad network here, and this is not the real service. It
// keeps whether the banner is shown and prints one line per call.
using UnityEngine;

public static class AdsUtils
{
	public static bool s_banner_shown;

	public static void InitAds()
	{
		Debug.Log("ads: init");
	}

	public static void ShowAds()
	{
		s_banner_shown = true;
		Debug.Log("ads: show banner");
	}

	public static void HideAds()
	{
		s_banner_shown = false;
		Debug.Log("ads: hide banner");
	}

	public static void RequestFreshAd()
	{
		Debug.Log("ads: request fresh ad");
	}
}
