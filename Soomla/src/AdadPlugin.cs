/*
 * Keeps one ad object alive across scenes that starts the Adad Android SDK once, shows a
 * bottom-center banner and spaces out fullscreen interstitials. Start registers the instance in
 * the static adadBannerView and skips all setup while gameCenter.removeAds is set.
 * SetupFullscreenBanner counts calls and, at every third or fourth call, either shows an
 * interstitial that InterstitialAdListener reported as loaded through canShowBanner or asks the
 * SDK to prepare one.
 */
using UnityEngine;

public class AdadPlugin : MonoBehaviour 
{
	public static AndroidJavaObject adadUnityObject;
	public static AndroidJavaObject activity;
	public static AndroidJavaClass pluginClass;

	public static bool adadInitialized;
	public static AdadPlugin adadBannerView = null;
	
	public static bool canShowBanner;//Set up fullscreen ad
	public static string bannerLog;

	bool removeAdsXX;
	
	
	void Awake()
	{
	Debug.Log("awake");	
	}	
	
	void Start () 
	{
	Debug.Log("start");
	
	if(!gameCenter.removeAds)
	{
	// A copy kept from an earlier load already has the banner, so this one goes.
	if(adadBannerView != null && adadBannerView != this)
	{
	Destroy(gameObject);
	return;
	}
	DontDestroyOnLoad(gameObject);
	adadBannerView = this;	
	}else
	{
	return;
	}
	
		Initinalize();
		CreateBannerAds(new AdListener());	
		removeAdsXX=gameCenter.removeAds;	
	}
	
	static int counterBanner;
	static int rndCounter;
	/// <summary>
	/// Random.Range with int bounds excludes its upper bound, so the threshold is 3 or 4. At
	/// threshold 3 the third call shows a loaded ad and restarts the count; if none is loaded, the
	/// count keeps rising and each later call requests preparation again.
	/// </summary>
	public void SetupFullscreenBanner()
	{
		if(rndCounter<=0)
		{
		rndCounter=Random.Range(3,5);	
		}

		bool remAds= gameCenter.removeAds;
		if(remAds)
		{
		return;
		}
		counterBanner++;
		if(counterBanner>=rndCounter)
		{
			if(canShowBanner)
			{
			ShowInterstitial();
			counterBanner=0;
			canShowBanner=false;
			rndCounter=Random.Range(3,5);
			}else
			{
			PrepareInterstitial();
			}
		}
	}
	
	
	
	public void Initinalize()
	{
		if(!adadInitialized)
		{
			//find adad plugin instance
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			pluginClass = new AndroidJavaClass("ir.adad.client.AdadUnityPlugin");
			if(pluginClass != null)
			{
				adadUnityObject = pluginClass.CallStatic<AndroidJavaObject>("getInstance");
				//call initialize method
				//activity is your main activity instance
				adadUnityObject.Call("initializeAdad", activity);
				adadInitialized = true;
			}
		}
	}

	void OnEnable()
	{
	// OnEnable runs before Start, so on first activation adadUnityObject is still null and
	// BannerViewActive returns early.
	BannerViewActive(true);
	}

	public void BannerViewActive(bool act)
	{
	if(adadUnityObject==null) return;
	bool remAds= gameCenter.removeAds;
	if(remAds)
	{
	DisableBannerAds();	
	return;
	}
		if(act)
		{
		EnableBannerAds();
		}else
		{
		DisableBannerAds();
		}
	}

	public void CreateBannerAds(AdListener listener)
	{
		adadUnityObject.Call("createBannerAds", activity, "center", "bottom", listener);
	}

	public void DisableBannerAds()
	{
		adadUnityObject.Call("disableBannerAds");
	}

	public void EnableBannerAds()
	{
		adadUnityObject.Call("enableBannerAds");
	}
	
	public void PrepareInterstitial()
	{
		adadUnityObject.Call("prepareInterstitial",new InterstitialAdListener());
	}

	public void ShowInterstitial()
	{
		adadUnityObject.Call("showInterstitial", activity);
	}
	
}
