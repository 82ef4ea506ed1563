/*
 * Drives the menu scene: shows the coin total, toggles panels, keeps the sound setting, starts
 * purchases and opens external links. Awake runs process-wide setup guarded by static flags,
 * publishes this instance and its shop panel to gameCenter, and schedules one local notification;
 * Start initializes the store and OneSignal once. Other code talks to it through gameCenter fields
 * that Update polls: updateCoins refreshes the coin labels, and a finished purchase turns off ads
 * and shows the bought amount.
 */
using os_system;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using UnityPersian;
using Soomla.Store.Example;
using GameSecurity;
using System.Collections;

public class GameMenu : MonoBehaviour
{
	public bool inGame;
	public int startWithCoins=20;
	public Text coinsNumber;

	public GameObject loadingMenu;
	public GameObject soundOnOff;
	public GameObject exitMenu;
	public GameObject shopMenu;
	public GameObject purchaseFinish;
	public Text purchaseMessageNumber;

	public static GameMenu _gameMenu;	
	static bool initializeSoomla=false;
	static bool onceNotification;

	static bool runOnceOnStartup;
	static OneSignal.NotificationOpened ag;

	public GameObject loadSaz;
	int counterSaz;

	public GameObject telegramFollowTrans;
	void Awake()
	{
		StartupGame();
		_gameMenu=this;
		gameCenter.shopMenu=shopMenu;
		gameCenter.inGame=inGame;
		
		OSTime.timeScale=1;
		Time.timeScale=1;
		
		// A stored total of -1 or less marks a first launch, which receives startWithCoins.
		if(gameCenter.totalCoins<=-1)
		{//first times game opened
			gameCenter.totalCoins=startWithCoins;
		}		
		
		FixedCoins();
		
		if(!onceNotification)
		{
		onceNotification=true;
		// Range(0,100) yields 0 to 99, and each value falls in exactly one branch below; for
		// example 35 selects the third message, and the last branch covers 71 to 99.
		int oSRandom=UnityEngine.Random.Range(0,100);
		int timeNotific= UnityEngine.Random.Range(15000,85000);
		if(oSRandom>=0&&oSRandom<=10)
		StartCoroutine(NotiUpdate(1,timeNotific,"جنگاور ایرانی","سرباز، نبرد سختی در پیش داری، بریم بجنگیم؟"));
		
		if(oSRandom>10&&oSRandom<=20)
		StartCoroutine(NotiUpdate(1,timeNotific,"سربازان","سرباز، دشمن در کمین است"));
		
		if(oSRandom>20&&oSRandom<=40)
		StartCoroutine(NotiUpdate(1,timeNotific,"جنگاور","دشمن به منطقه نزدیک شده، سرباز به شما نیاز داریم"));
		
		if(oSRandom>40&&oSRandom<=50)
		StartCoroutine(NotiUpdate(1,timeNotific,"کمینگاه","دشمن در کمین است، به شما نیاز داریم..."));
		
		if(oSRandom>50&&oSRandom<=70)
		StartCoroutine(NotiUpdate(1,timeNotific,"فرمانده","سرباز، فرمانده عملیات منتظر شماست تا وارد عملیات شوید"));
		
		if(oSRandom>70&&oSRandom<=100)
		StartCoroutine(NotiUpdate(1,timeNotific,"جنگاوری","سرباز سلاح خود را بردار و به نبرد با دشمن برو"));
		}
	}		
public void StartupGame()
{//event for first app loading
	if(runOnceOnStartup) return;
	screen_plugin screen=new screen_plugin();
	screen.AutoResolution(50);	
	runOnceOnStartup=true;
}


//easter egg
public void GetSaz(string name)
{
	// The counter only advances along an exact sequence: three name_1 calls reach 3, three name_2
	// calls 4 to 6, three name_3 calls 7 to 9, which activates loadSaz; a call landing outside its
	// band resets it, so a fourth name_1 gives 4 and drops to 0.
	if(name=="name_1")
	{
		counterSaz++;
		if(counterSaz>3)
		{
		counterSaz=0;
		}
	}	

	if(name=="name_2")
	{
		counterSaz++;
		if(counterSaz>6||counterSaz<4)
		{
		counterSaz=0;
		}
	}	
	if(name=="name_3")
	{
		counterSaz++;
		if(counterSaz>9||counterSaz<7)
		{
		counterSaz=0;
		}
	}
	if(counterSaz>=9)
	{
	loadSaz.SetActive(true);	
	}
}
	
	void Start ()
	{
		// The follow button stays visible only while telegramFollow holds 51; LaunchTelegramDelay
		// changes it to 925 after paying out, so the button is hidden from then on.
		if(gameCenter.telegramFollow!=51&&telegramFollowTrans!=null)
		telegramFollowTrans.SetActive(false);
		
		// Static flag so store and push setup happen once per process even when the menu scene
		// loads again.
		if(!initializeSoomla)
		{
		initializeSoomla=true;
		
		ExampleEventHandler eventHandler = new ExampleEventHandler();
		SoomlaStore.Initialize(new MuffinRushAssets());
			
		//OneSignal
		OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID") 
		.HandleNotificationOpened(HandleNotificationOpened)
		.EndInit();
		OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
		
		}
		
		// getSoundStore also applies the saved mute to AudioListener, so this call restores the
		// sound setting at scene start; soundOnOff is shown while muted.
		bool cSound=getSoundStore();
		if(soundOnOff!=null)
		{	
			if(cSound)
			{
			soundOnOff.SetActive(true);
			}else
			{
			soundOnOff.SetActive(false);
			}
		}
	
	}
	
	 static void HandleNotificationOpened(OSNotificationOpenedResult result)
	 {//nothing
	}
	void Update ()
	{
		//editor testing
		if(Application.isEditor&&Application.isPlaying)
		{
		if(Input.GetKeyDown("e"))
		{
			gameCenter.totalCoins+=50000;
		}
		if(Input.GetKeyDown("d"))
		{//if there is a problem in saving progress with this lines they can reset alls
		PlayerPrefs.DeleteAll();	
		}
		}	
		//editor testing	
		
		if(gameCenter.updateCoins)
		{
			gameCenter.updateCoins=false;
			FixedCoins();
		}
			
		if(Input.GetKeyDown(KeyCode.Escape)&&exitMenu!=null)
		{
			exitMenu.SetActive(!exitMenu.activeSelf);
		}
		
		//warining finished Purchase
		if(gameCenter.purchaseItems.purchaseFinished.finished)
		{
			loadingMenu.SetActive(false);
			gameCenter.purchaseItems.purchaseFinished.finished=false;//just do this jod once
			gameCenter.removeAds=true;//remove banner ads
			purchaseFinish.SetActive(true);
			purchaseMessageNumber.text=gameCenter.purchaseItems.purchaseFinished.coinsT.ToString();		
			gameCenter.purchaseItems.purchaseFinished.coinsT=0;		
		}				
	}
public void QuitGame()
{
Application.Quit();
}

	public void LaunchApp()
	{
	if(!getInternet) return;		
		// Builds an ACTION_EDIT intent whose data is the game's store URI and whose package is the
		// store app, then starts it from the current Unity activity.
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
	 	AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		
		 intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_EDIT" ));
	 	 intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>( "parse", "bazaar://details?id=com.prilafen.jangavar")); //package of the bazaar app
  		 intentObject.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");
		 AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
         AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
         currentActivity.Call("startActivity", intentObject);
	}
		
	public void LaunchRate()
	{
	if(!getInternet) return;		
	OSAndroidPlugin.AndroidClass.appPackageName="com.prilafen.jangavar";
	OSAndroidPlugin.AndroidClass.LaunchComments();
	PlayerPrefs.SetInt("leHelper3",1);
	}	
	
	public void LaunchTelegram(int id)
	{
	Application.OpenURL("https://telegram.me/prilafen");
	if(gameCenter.telegramFollow==51&&id==1)
	{
	// A second tap replaces the pending payout instead of adding another.
	CancelInvoke("LaunchTelegramDelay");
	Invoke("LaunchTelegramDelay",0.2f);	
	}
	}
	/// <summary>
	/// Runs 0.2 seconds after the tap; setting telegramFollow to 925 makes the check in
	/// LaunchTelegram fail afterwards, so the 150-coin reward is paid once while that value holds.
	/// </summary>
	void LaunchTelegramDelay()
	{
	
	gameCenter.telegramFollow=925;
	gameCenter.purchaseItems.AddCoins(150);
		telegramFollowTrans.SetActive(false);
	}
	public void ChancelRate()
	{
	PlayerPrefs.SetInt("leHelper2",2);
	PlayerPrefs.SetInt("leHelper3",0);	
	}
	
	public void MailTo()
	{
	if(!getInternet) return;		
	Application.OpenURL("mailto:contact@prilafen.example");
	}

	public void FixedCoins()
	{
		coinsNumber.text=gameCenter.totalCoins.ToString();
		// Index 6 needs at least seven entries whenever gameMenu is non-empty; without a
		// GameManager on this object only coinsNumber is updated.
		if(GetComponent<GameManager>()!=null&&GetComponent<GameManager>().gameMenu.Length>0)
		{
		GetComponent<GameManager>().gameMenu[6].gameObject.GetComponent<Text>().text=gameCenter.totalCoins.ToString();	
		}
	}

	public void UIAct(GameObject uAct)
	{
		uAct.SetActive(!uAct.activeSelf);
	}

	public void SoundOff(GameObject sOff)
	{
		// Stores the opposite of the panel's current state as the mute setting, then reads it
		// back; for example an inactive panel stores 0, getSoundStore returns true and pauses
		// audio, and the panel becomes active.
		setSoundStore(!sOff.activeSelf);
		sOff.SetActive(getSoundStore());
	}
	
	void setSoundStore(bool act)
	{
		// Inverted encoding: true (muted) is stored as 0, false as 1.
		PlayerPrefs.SetInt("sound", act? 0:1);
	}
	bool getSoundStore()
	{
		// The default 1 means sound on: 1 gives unpaused audio at volume 1 and returns false, 0
		// pauses audio at volume 0 and returns true.
		int cSound=PlayerPrefs.GetInt("sound",1);//on
		bool cSoundTest=cSound==1? false:true;
		AudioListener.pause=cSoundTest;
		AudioListener.volume =cSound;
		return cSoundTest;
	}
	
	public void StartGame(int id)
	{
		//Load level
		Application.LoadLevel(id);
	}
	
	public void PurchaseCoins(int id)
	{
	if(!getInternet) return;	
		//loading perchase
		gameCenter.purchaseItems.purchaseFinished.loading=true;
		
		switch(id)
		{
		 case 1:
		  StoreInventory.BuyItem(MuffinRushAssets.TENMUFF_PACK.ItemId,"prilafen999");
		 break;

		 case 2:
		  StoreInventory.BuyItem(MuffinRushAssets.FIFTYMUFF_PACK.ItemId,"prilafen999");
		 break;

		 case 3:
		  StoreInventory.BuyItem(MuffinRushAssets.FOURHUNDMUFF_PACK.ItemId,"prilafen999");
		 break;

		 case 4:
		  StoreInventory.BuyItem(MuffinRushAssets.THOUSANDMUFF_PACK.ItemId,"prilafen999");
		 break;
			
		 case 5:
		  StoreInventory.BuyItem(MuffinRushAssets.THOUSANDMUFF_PACK_B.ItemId,"prilafen999");
		 break;
			
		 case 6:
		  StoreInventory.BuyItem(MuffinRushAssets.THOUSANDMUFF_PACK_C.ItemId,"prilafen999");
		 break;				 				
		} 
	}
	
	public bool getInternet {get {
	bool state=false;	
	//phone internet status
		NetworkReachability internet= Application.internetReachability;
		if(internet==NetworkReachability.ReachableViaCarrierDataNetwork||internet==NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			state=true;
		}
		return state;
	}}
	
	
IEnumerator NotiUpdate(int proID,int maxTime,string title,string textStr)
{
	
// Mathf.Abs keeps the delay non-negative; the notification is sent, cancelled by the same proID at
// the next frame end, then sent again with the same values.
maxTime=Mathf.Abs(maxTime);	
LocalNotification.SendNotification(proID,maxTime,title,textStr,new Color32(0xff, 0x44, 0x44, 255),true,false,false,"app_icon");
yield return new WaitForEndOfFrame();
LocalNotification.CancelNotification(proID);
yield return new WaitForEndOfFrame();
LocalNotification.SendNotification(proID,maxTime,title,textStr,new Color32(0xff, 0x44, 0x44, 255),true,false,false,"app_icon");
}
}
