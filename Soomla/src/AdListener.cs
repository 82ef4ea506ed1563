using UnityEngine;

/// <summary>
/// A proxy for the Java banner listener. The method names must match its callbacks exactly.
/// </summary>
public class AdListener : AndroidJavaProxy
{
	public AdListener() : base("ir.adad.client.AdListener")
	{
	}
	void onAdLoaded()
	{
		Debug.Log("Banner ad loaded");
	}

	void onAdFailedToLoad()
	{
		Debug.Log("Banner ad failed to load");
	}

	void onMessageReceive(string message)
	{
		Debug.Log("Message recived: " + message);
	}

	void onRemoveAdsRequested()
	{
		Debug.Log("Banner ad, remove Ads requested");
	}
}
