// Stand-in for the ad service: shows no ad, and logs one line for each call.
using UnityEngine;

public class AdsManager
{
	static AdsManager shared;

	public static AdsManager SharedObject() => shared ??= new AdsManager();

	public void ShowBanner() => Debug.Log("(ad stand-in: banner)");

	public void HideBanner() => Debug.Log("(ad stand-in: hide banner)");

	public void ShowAdmobInterstitial() => Debug.Log("(ad stand-in: admob interstitial)");

	public void ShowHeyzapInterstitial() => Debug.Log("(ad stand-in: heyzap interstitial)");
}
