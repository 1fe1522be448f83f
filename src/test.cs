/*
 * Test helper for ads. Start subscribes to the mediation test suite's dismissed event and
 * OnDestroy unsubscribes, so the handler logs only while this object exists. The public methods
 * are meant for buttons and forward banner and interstitial calls to adsManager.
 */
using UnityEngine;

using GoogleMobileAdsMediationTestSuite.Api;
using System;

public class test : MonoBehaviour {

	public void Start () {

		MediationTestSuite.OnMediationTestSuiteDismissed += HandleMediationTestSuiteDismissed;

	}

	void OnDestroy () {

		MediationTestSuite.OnMediationTestSuiteDismissed -= HandleMediationTestSuiteDismissed;

	}

	public void HandleMediationTestSuiteDismissed (object sender, EventArgs args)
	{
		print ("HandleMediationTestSuiteDismissed event received");
	}

	public void bannerShow () {
	
		adsManager.Instance.showBanner ();

	}

	public void bannerhide () {

		adsManager.Instance.hideBanner ();

	}

	public void interstitialshow () {
		
		adsManager.Instance.onLoadingScene ();

	}

	public void rewardedVideo () {

	}

	public void ShowMediationTestSuite () {
		// The fixed app id string is passed to Show; closing the suite later raises the dismissed
		// event logged above.
		string appId = "ca-app-pub-0000000000000000~0000000000";
		MediationTestSuite.Show (appId);

    }
	// Update is called once per frame
	void Update () {
		
	}
}
