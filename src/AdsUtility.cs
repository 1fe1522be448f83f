/*
 * Gates ads behind a "RemoveAds" flag stored in PlayerPrefs and forwards show and hide requests to
 * adsManager.Instance. It also provides helpers for the store rating page, feedback mail and
 * logging. The interstitial and banner show paths check areAdsRemoved first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdsUtility {

	private static string fullClassName = "com.gss.consoligssutils.Utills";
	private static string mainActivityClassName =
		"com.unity3d.player.UnityPlayerNativeActivity";

   public static void showExitAd() {
		AndroidJavaClass unityPlayer =
			new AndroidJavaClass(fullClassName);
		if (unityPlayer != null) {
			unityPlayer.CallStatic("showExitDialog");
		}
		// After the native exit dialog, an interstitial is also requested, still subject to the
		// remove-ads flag.
		showAd (true);
	}

	public static void removeAds()
	{
		PlayerPrefs.SetInt("RemoveAds", 1);
		try
		{
		}
		catch (Exception)
		{
		}
	}

	public static bool areAdsRemoved()
	{
		// GetInt returns 0 for a missing key, so ads show until removeAds stores 1.
		int i = PlayerPrefs.GetInt("RemoveAds");
		if (i == 1) {
			Debug.Log ("Ads are Hidden");
			return true;
		} else {
			Debug.Log ("Ads are NOT Hidden");
			return false;
		}
	}
	
	public static void showAd(bool isExitAd = false)
	{
		if (!areAdsRemoved()) {
			adsManager.Instance.ShowInterstitail ();
		} else {
			Debug.Log("Ads Are Removed. No Ads will be Shown.");
		}
	}
	
	public static void showBigBanner(BigBannerPosition bigBannerPosition) { 
		if (!areAdsRemoved ()) {
			int x = 0;
			int y = 0;
			// Divides by dpi/160 to get density-independent units, e.g. 1920 px at 480 dpi gives
			// 640.
			int height = (int)(Screen.height/(Screen.dpi/160));
			int width = (int)(Screen.width/(Screen.dpi/160));
			int fontSize = (int)(height/1.5f);
			
			
			int marginWidth = (int)(width/2.5f);
			if (bigBannerPosition == BigBannerPosition.BottomLeft)
			{
				x=width/20;
				y=height/2-fontSize/2;
			}
			else if (bigBannerPosition == BigBannerPosition.Right)
			{
				x=width-marginWidth-width/20;
				y=height/2-fontSize/2;
			}
			adsManager.Instance.ShowRectBanner ();
		} else {
			Debug.Log("Ads Are Removed. Banner Ad will be Shown.");
		}
		
	}
	
	public static void showBanner()
	{
		if (!areAdsRemoved()) {
			adsManager.Instance.showBanner ();
		} else {
			Debug.Log("Ads Are Removed. Banner Ad will be Shown.");
		}
	}
	
	public static void hideBanner()
	{
		
		Debug.Log ("Hiding Banner in Utils.");
		adsManager.Instance.hideBanner ();

	}
	
	public static void hideBigBanner()
	{
		Debug.Log ("Hiding Banner in Utils.");
	}
	
	/// <summary>
	/// Not gated by the RemoveAds flag, so rewarded videos remain available after ads are removed.
	/// </summary>
	public static void showRewardedVideo(MonoBehaviour callback)
	{
		Debug.Log ("Rewarded Button Clicked... showRewardedVideo");
		adsManager.Instance.WatchAdmobRewardedVideo (callback);
	}
	
	
	public static void openRateApp()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.identifier);
	}
	
	public static void sendFeedbackEmail(string supportEmail)
	{
		string Body = "Please Type Your Feedback Below";
		string Subject = MyEscapeURL("Issues With: "+Application.productName+" Platform: "+ Application.platform);
		Body = MyEscapeURL( Body );
		// Only subject and body are escaped; supportEmail is inserted as given.
		Application.OpenURL("mailto:"+supportEmail+"?subject="+Subject
		                    + "&body=" + Body);
	}
	
	
	public static string MyEscapeURL( string url )
	{
		// EscapeURL turns spaces into "+", which mail clients show literally, so they become %20.
		return WWW.EscapeURL( url ).Replace("+","%20");
	}
	
	
	public static void log(string msg)
	{
		Debug.Log(msg);
	}
	
}
