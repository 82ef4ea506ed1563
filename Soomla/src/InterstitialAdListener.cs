/*
 * Receives interstitial callbacks from the Adad Java SDK by method name; only onAdLoaded acts,
 * setting AdadPlugin.canShowBanner so SetupFullscreenBanner shows the ad next time, while the rest
 * just log.
 */
using UnityEngine;

public class InterstitialAdListener : AndroidJavaProxy
{
	public InterstitialAdListener() : base("ir.adad.client.InterstitialAdListener")
	{
	}
	void onAdLoaded()
	{
		Debug.Log("Interstitial ad loaded");
		AdadPlugin.canShowBanner=true;
		
	}

	void onAdFailedToLoad()
	{
		Debug.Log("Interstitial ad failed to load");
	}

	void onMessageReceive(string message)
	{
		Debug.Log("Message recived: " + message);
	}

	void onRemoveAdsRequested()
	{
		Debug.Log("Interstitial ad, remove Ads requested");
	}
	void onInterstitialAdDisplayed()
    {
    Debug.Log("interstitial Ad displayed");	
    }
	
	void onInterstitialClosed()
    {
    Debug.Log("interstitial Ad closed");	
    }
}
