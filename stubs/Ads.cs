// Stand-in for the ad service and the mediation test suite (not the real SDKs): nothing is
// fetched or shown; each call writes what it would show or hide as one line.
using System;
using UnityEngine;

public enum BigBannerPosition { BottomLeft, Right }

public class adsManager
{
    public static adsManager Instance = new adsManager();

    public void showBanner() { Debug.Log("Ad: banner shown"); }
    public void hideBanner() { Debug.Log("Ad: banner hidden"); }
    public void ShowRectBanner() { Debug.Log("Ad: rect banner shown"); }
    public void HideRectBanner() { Debug.Log("Ad: rect banner hidden"); }
    public void ShowInterstitail() { Debug.Log("Ad: interstitial shown"); }
    public void onLoadingScene() { Debug.Log("Ad: loading-screen interstitial shown"); }

    // The video plays to its end, then the component that asked for it gets its reward.
    public void WatchAdmobRewardedVideo(MonoBehaviour callback)
    {
        Debug.Log("Ad: rewarded video played");
        callback.Invoke("RewardedVideoComplete", 0);
    }
}

namespace GoogleMobileAdsMediationTestSuite.Api
{
    public static class MediationTestSuite
    {
        public static event EventHandler OnMediationTestSuiteDismissed;

        // Nothing can be shown here, so the suite closes at once.
        public static void Show(string appId)
        {
            Debug.Log("Mediation test suite shown for " + appId);
            OnMediationTestSuiteDismissed?.Invoke(null, EventArgs.Empty);
        }
    }
}
