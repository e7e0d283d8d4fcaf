// Stand-in for the ad networks' manager: each call prints its name, nothing more.
using UnityEngine;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager ();

	public void ShowBannerAtTopLeft () { Debug.Log ("ads: ShowBannerAtTopLeft"); }
	public void ShowBannerAtBottomLeft () { Debug.Log ("ads: ShowBannerAtBottomLeft"); }
	public void ShowBannerAtBottomRight () { Debug.Log ("ads: ShowBannerAtBottomRight"); }
	public void ShowInterstitial () { Debug.Log ("ads: ShowInterstitial"); }
	public void ShowAppLovin () { Debug.Log ("ads: ShowAppLovin"); }
	public void PauseAd_Unity_Heyzapp_admob_applovin_Startapp () { Debug.Log ("ads: PauseAd_Unity_Heyzapp_admob_applovin_Startapp"); }
	public void FailAd_Heyzapp_Admob_Unity_Applovin_Startapp () { Debug.Log ("ads: FailAd_Heyzapp_Admob_Unity_Applovin_Startapp"); }
	public void CompleteAd_Unity_Admob_Applovin_StartAppIntertitial () { Debug.Log ("ads: CompleteAd_Unity_Admob_Applovin_StartAppIntertitial"); }
}
