/*
 * Keeps static state around a rewarded video and pays its gem reward into gameCenter.totalCoins.
 * When the static collectGems flag is set, the next Update pays out through PickupGems and re-arms
 * checking through SetupNewVideo. GetOnceVideoActive returns true at most once per arming, and
 * only while a video is available; Update then fills gemsByVideoAd and toggles the alarm object.
 */
using UnityEngine;

public class RewardByVideo : MonoBehaviour {
	public static string gemsByVideoAd = string.Empty;
	public bool restartInEnabled;
	public GameObject adAlarm;
	static GameObject adAlarmStatic;
	static bool canReconnectToVideo = true;
	static bool isCashing = true;
	static bool videoSetup;

	public static RewardByVideo _rewVideo;
	public static bool  collectGems;
	public static bool  videoAvialble;
	static bool isChecked;
	static bool isFinding;
	static bool isVideoChecking;
	public static bool  gemsByVideoAdRefresh;
	public static bool  pickupGemsByAd;
	static string adId;
	public static int videoCounter;
	public static int maxCounter = 20;
	void Start () {
		_rewVideo = this;
		
		adAlarmStatic = adAlarm;
		adAlarm.SetActive (true);
	}
	void OnEnable(){

		if(videoAvialble){

			isVideoChecking = true;
		}
		LaunchVideoForce ();

		if(!canReconnectToVideo){
	
			return;
		}
		if(restartInEnabled){
			
			SetupNewVideo();
		}
		
	}
	void SetupNewVideo(){

		if(videoAvialble){
			
			isVideoChecking = true;
		}
		
		if(!canReconnectToVideo){
	
			return;
		}
		if(Application.platform == RuntimePlatform.Android){
			
			RestartVideoChecking();
		}
	}
	void Update () {
		if(collectGems){
			collectGems = false;
			PickupGems();
			SetupNewVideo();
		}
		
		if(GetOnceVideoActive()){
			if(gemsByVideoAd == string.Empty){

				gemsByVideoAd = "Os" + getAdGems + "Os";
				gemsByVideoAdRefresh = true;
			}
			
			pickupGemsByAd = false;
			if(adAlarmStatic){
				
				// Turning the alarm off and on again makes its enable callbacks run anew.
				adAlarmStatic.SetActive(false);
				adAlarmStatic.SetActive(true);
			}
			

		}
	}

	static void PickupGems(){
		if(adAlarmStatic){
			
			adAlarmStatic.SetActive(false);
		}

		gameCenter.totalCoins += getAdGemsFinal;



		gemsByVideoAd = "Os" + getAdGems + "Os";
		gemsByVideoAdRefresh = true;
		pickupGemsByAd = true;
	}
	
	static int getAdGems{
		get{
			return 300;
		}
	}
	static int getAdGemsFinal{
		get{
			// Strips the "Os" markers, e.g. "Os300Os" gives 300. While Update has not set
			// gemsByVideoAd yet, the reward is getAdGems.
			if(gemsByVideoAd == string.Empty) return getAdGems;
			return int.Parse(gemsByVideoAd.Replace("Os", string.Empty));
		}
	}
	public static void RestartVideoChecking(){

		if(!canReconnectToVideo){
	
			return;
		}
		videoAvialble = false;

		isChecked = false;
		isFinding = false;

	
	}

	public void WatchingVideo(){
		TaplighManager.instanc.InitializVideoX2 (adAlarm);
		Debug.Log (gameCenter.InLevelCoin * 2);
		// Doubled level coins are sent as text, so 150 level coins gives "300"; with zero coins
		// "2" is sent instead.
		float doubleCoins = gameCenter.InLevelCoin * 2;
		if (doubleCoins == 0) {
			TaplighManager.instanc.LoadAd ("2");
		} 
		else {
			TaplighManager.instanc.LoadAd (doubleCoins.ToString());
		}
	}
	public void LaunchVideoForce(){
		if(gameCenter.removeAds) return;
		// Counts enable events. Once the count reaches maxCounter and a video is available, the
		// count resets and a new threshold of 16 to 22 is drawn, since integer Random.Range
		// excludes its upper bound.
		videoCounter++;
		if(videoCounter >= maxCounter){
			if(videoAvialble){
				
				videoCounter = 0;
				maxCounter = Random.Range(16, 23);
			}
		}
	}
	public static bool GetOnceVideoActive(){
		bool canPlay = false;
		if(videoAvialble && isVideoChecking){
			
			// No video is offered before a positive best highscore exists; the arming flag then
			// stays set, so a later check can still succeed.
			if(gameCenter.bestHighscore <= 0)return false;
			isVideoChecking = false;
			canPlay = true;
		}
		
		return canPlay;
	}

}
