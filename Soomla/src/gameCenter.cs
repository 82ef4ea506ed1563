/*
 * Holds game-wide static state and the player's saved data. The numeric counters, upgrade levels,
 * rifle choice, coins and best score live in PlayerPrefs as strings that go through gSecurity's
 * Encrypt on write and DecryptToInt on read. Their getters cap at a ceiling and their setters
 * store no less than 0. Coins and best score are each kept under three keys and reconciled on
 * every read. Effect durations and rifle damage and price are recomputed from the stored levels on
 * each call. OSTime adds a pausable, scaled clock, and further helpers handle a leaderboard
 * request, challenge records, marked highscore strings and bucketed random draws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Serializable, so its audio sources and clip arrays can be assigned together in the inspector.
/// </summary>
[System.Serializable]
public class sfxMan
{
    public AudioSource enemyAudioSource;
    public AudioSource enemy2AudioSource;    
    public AudioClip[] enemyGuns;
    public AudioClip[] enemyDamage;
    public AudioClip[] enemyDeath;
    public AudioSource playerAudioSource;
    public AudioSource player2AudioSource;
    public AudioClip[] sinperGuns_AM50;
    public AudioClip[] startWithGun;
    public AudioClip[] playerDamage;
    public AudioSource itemsAudioSource;
    public AudioClip[] itemsAudio;
    public AudioSource musicSource;
    public AudioClip[] gameMusic;
}

/// <summary>
/// Game clock with its own timeScale, frozen by pauseTime.
/// </summary>
public static class OSTime
{
    /// <summary>
    /// Zero while pauseTime is set, otherwise the engine frame time times timeScale; at timeScale
    /// 0.5 a 20 ms frame yields 10 ms.
    /// </summary>
    public static float deltaTime
    {
        get {
            if (pauseTime)
                return  0;
            return Time.deltaTime * timeScale; }
    }

    public static bool timeScaleStart;
    /// <summary>
    /// Has to be called once per frame for time to advance. The guard also stops 1/timeScale, which
    /// is infinite at zero, from turning mainTime into NaN.
    /// </summary>
    public static void UpdateTime()
    {
        if (pauseTime || timeScale == 0f)
            return;
        // Because the timeScale terms cancel, mainTime advances by deltaTime, the scaled frame
        // time, while unpaused; at timeScale zero it stands still.
        mainTime = mainTime + ((1f / timeScale) * deltaTime * timeScale);
    }

    public static float mainTime;

    /// <summary>
    /// Changes only through UpdateTime or direct writes to mainTime; AIScript times its pause
    /// countdown against it.
    /// </summary>
    public static float time
    {
        get {
            return mainTime;
            }
    }

    public static float timeScale = 1f;
    public static bool pauseTime;
}






/// <summary>
/// Groups four UI Text references so they can be assigned together in the inspector.
/// </summary>
[System.Serializable]
public class endG
{
    public UnityEngine.UI.Text newScore;
    public UnityEngine.UI.Text bestScore;
    public UnityEngine.UI.Text totalKilled;
    public UnityEngine.UI.Text totalHeadshot;
}


/// <summary>
/// The static constructor runs before the first access to any member, including access from the
/// nested classes, so gSecurity is ready for every getter below.
/// </summary>
public static class gameCenter
{
	public static string gameVersion;

	public static bool adadAdIsAvilable;

	public static string purMessage;

	public static GameSecurity.StrConvert gSecurity;

	public static bool updateCoins;

	public static GameObject shopMenu;

	public static bool inGame;

	/// <summary>
	/// While positive, AIScript stops draining enemy bars and overwrites this with the OSTime
	/// seconds since its last draining frame, clearing it once that reaches 2.5.
	/// </summary>
	public static float pauseInSeconds;

	public static int InLevelCoin;

	/// <summary>
	/// Chooses which record challangesStore reads and writes; SetChallangesStore and
	/// GetChallangesStore set it, and it keeps its value between calls.
	/// </summary>
	private static int challangeID;

	/// <summary>
	/// Values are stored wrapped by GetStrDic and unwrapped on read.
	/// </summary>
	private static IDictionary<string, string> highscoreDictionary;

	public static class leaderboard
	{
        public static WWW WWWUrl;

        public const string hostName = "http://leaderboard.example/gameLeaderboard2.php";

        public static int playerID = -1;

        /// <summary>
        /// 0 while a request is pending, 1 on success, 2 on a transport error or a marked server
        /// error.
        /// </summary>
        public static int checkingConnectionFineshed;

        public static string mainStringFromServer = string.Empty;

        /// <summary>
        /// Hashes the UTF-8 bytes and writes each of the 16 hash bytes as two lowercase hex digits,
        /// so the result is always 32 characters and the final PadLeft changes nothing.
        /// </summary>
        public static string Md5Sum(string strToEncrypt)
		{
			UTF8Encoding encoding = new UTF8Encoding();
			byte[] bytes = encoding.GetBytes(strToEncrypt);
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			byte[] hash = md5.ComputeHash(bytes);
			string hashText = string.Empty;
			for (int i = 0; i < hash.Length; i++)
			{
				hashText += Convert.ToString(hash[i], 16).PadLeft(2, '0');
			}
			return hashText.PadLeft(32, '0');
		}

		/// <summary>
		/// Plain, unencrypted PlayerPrefs string that reads empty until set.
		/// </summary>
		public static string userName
		{
			get
			{
				return PlayerPrefs.GetString("userName", string.Empty);
			}
			set
			{
				PlayerPrefs.SetString("userName", value);
			}
		}

		/// <summary>
		/// The parameter shadows the static WWWUrl field. After the request completes, a response
		/// containing "error : 100" counts as a failure and has that text removed from
		/// mainStringFromServer.
		/// </summary>
		public static IEnumerator ConnectingToServerProcessor(WWW WWWUrl)
		{
			checkingConnectionFineshed = 0;
			Debug.Log("Loading...");
			yield return WWWUrl;
			if (WWWUrl.error == null)
			{
				Debug.Log(string.Empty + WWWUrl.text);
				mainStringFromServer = WWWUrl.text;
				checkingConnectionFineshed = 1;
				if (mainStringFromServer.Contains("error : 100"))
				{
					mainStringFromServer = mainStringFromServer.Replace("error : 100", string.Empty);
					checkingConnectionFineshed = 2;
				}
			}
			else
			{
				Debug.LogWarning("Error: " + WWWUrl.error);
				checkingConnectionFineshed = 2;
				mainStringFromServer = "زمان اتصال با اشکال مواجه شدید";
			}
			Debug.Log("Complete...");
		}
	}

	/// <summary>
	/// Each value is one encrypted PlayerPrefs string. A missing key reads as its encrypted
	/// default, counts are capped at 999 and upgrade levels at 5 on read, and every write stores at
	/// least 0.
	/// </summary>
	public static class items
	{
		public static int killTotalEnemies
		{
			get
			{
				string defaultValue = gameCenter.gSecurity.Encrypt("1");
				int value = gameCenter.gSecurity.DecryptToInt(PlayerPrefs.GetString("itemA", defaultValue));
				return Mathf.Min(value, 999);
			}
			set
			{
				PlayerPrefs.SetString("itemA", gameCenter.gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			}
		}

		public static int slowMotionItem
		{
			get
			{
				string defaultValue = gameCenter.gSecurity.Encrypt("1");
				int value = gameCenter.gSecurity.DecryptToInt(PlayerPrefs.GetString("itemB", defaultValue));
				return Mathf.Min(value, 999);
			}
			set
			{
				PlayerPrefs.SetString("itemB", gameCenter.gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			}
		}

		public static int slowMotionItem_upgrade
		{
			get
			{
				string defaultValue = gameCenter.gSecurity.Encrypt("0");
				int value = gameCenter.gSecurity.DecryptToInt(PlayerPrefs.GetString("itemB_u", defaultValue));
				return Mathf.Min(value, 5);
			}
			set
			{
				PlayerPrefs.SetString("itemB_u", gameCenter.gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			}
		}

		public static int headshotItem
		{
			get
			{
				string defaultValue = gameCenter.gSecurity.Encrypt("1");
				int value = gameCenter.gSecurity.DecryptToInt(PlayerPrefs.GetString("itemC", defaultValue));
				return Mathf.Min(value, 999);
			}
			set
			{
				PlayerPrefs.SetString("itemC", gameCenter.gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			}
		}

		public static int headshotItem_upgrade
		{
			get
			{
				string defaultValue = gameCenter.gSecurity.Encrypt("0");
				int value = gameCenter.gSecurity.DecryptToInt(PlayerPrefs.GetString("itemC_u", defaultValue));
				return Mathf.Min(value, 5);
			}
			set
			{
				PlayerPrefs.SetString("itemC_u", gameCenter.gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			}
		}

		public static int bulletproofItem
		{
			get
			{
				string defaultValue = gameCenter.gSecurity.Encrypt("1");
				int value = gameCenter.gSecurity.DecryptToInt(PlayerPrefs.GetString("itemD", defaultValue));
				return Mathf.Min(value, 999);
			}
			set
			{
				PlayerPrefs.SetString("itemD", gameCenter.gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			}
		}

		public static int bulletproofItem_upgrade
		{
			get
			{
				string defaultValue = gameCenter.gSecurity.Encrypt("0");
				int value = gameCenter.gSecurity.DecryptToInt(PlayerPrefs.GetString("itemD_u", defaultValue));
				return Mathf.Min(value, 5);
			}
			set
			{
				PlayerPrefs.SetString("itemD_u", gameCenter.gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			}
		}

		/// <summary>
		/// Maps the slow-motion upgrade level to a duration range; for example, level 2 gives 5 to
		/// 7. Level 5 sets maxValue to -1. The default branch is reached only by a negative stored
		/// level and returns the object as constructed.
		/// </summary>
		public static valueMinMax getSlowMotionTime
		{
			get
			{
				valueMinMax duration = new valueMinMax();
				switch (slowMotionItem_upgrade)
				{
				case 0:
					duration.minValue = 3;
					duration.maxValue = 4f;
					return duration;
				case 1:
					duration.minValue = 4;
					duration.maxValue = 5f;
					return duration;
				case 2:
					duration.minValue = 5;
					duration.maxValue = 7f;
					return duration;
				case 3:
					duration.minValue = 7;
					duration.maxValue = 10f;
					return duration;
				case 4:
					duration.minValue = 10;
					duration.maxValue = 13f;
					return duration;
				case 5:
					duration.minValue = 13;
					duration.maxValue = -1f;
					return duration;
				default:
					return duration;
				}
			}
		}

		/// <summary>
		/// Same scheme as getSlowMotionTime, rising from 4 to 5 at level 0 up to 16 with maxValue
		/// -1 at level 5.
		/// </summary>
		public static valueMinMax getHeadshotTime
		{
			get
			{
				valueMinMax duration = new valueMinMax();
				switch (headshotItem_upgrade)
				{
				case 0:
					duration.minValue = 4;
					duration.maxValue = 5f;
					return duration;
				case 1:
					duration.minValue = 5;
					duration.maxValue = 7f;
					return duration;
				case 2:
					duration.minValue = 7;
					duration.maxValue = 10f;
					return duration;
				case 3:
					duration.minValue = 10;
					duration.maxValue = 13f;
					return duration;
				case 4:
					duration.minValue = 13;
					duration.maxValue = 16f;
					return duration;
				case 5:
					duration.minValue = 16;
					duration.maxValue = -1f;
					return duration;
				default:
					return duration;
				}
			}
		}

		/// <summary>
		/// Same scheme again, rising from 5 to 6 at level 0 up to 16 with maxValue -1 at level 5.
		/// </summary>
		public static valueMinMax getBulletproofTime
		{
			get
			{
				valueMinMax duration = new valueMinMax();
				switch (bulletproofItem_upgrade)
				{
				case 0:
					duration.minValue = 5;
					duration.maxValue = 6f;
					return duration;
				case 1:
					duration.minValue = 6;
					duration.maxValue = 8f;
					return duration;
				case 2:
					duration.minValue = 8;
					duration.maxValue = 10f;
					return duration;
				case 3:
					duration.minValue = 10;
					duration.maxValue = 13f;
					return duration;
				case 4:
					duration.minValue = 13;
					duration.maxValue = 16f;
					return duration;
				case 5:
					duration.minValue = 16;
					duration.maxValue = -1f;
					return duration;
				default:
					return duration;
				}
			}
		}
	}

	/// <summary>
	/// The rifle choice and one upgrade level per rifle are stored like the items values; rifle
	/// levels cap at 15 on read.
	/// </summary>
	public static class guns
	{
		/// <summary>
		/// The selected rifle starts at 1. It is capped at 6 on read, the sixth rifle that the
		/// shop sells and that case 6 in the switches below serves.
		/// </summary>
		public static int sniperSelect
		{
			get
			{
				string defaultValue = gameCenter.gSecurity.Encrypt("1");
				int value = gameCenter.gSecurity.DecryptToInt(PlayerPrefs.GetString("sniperS", defaultValue));
				return Mathf.Min(value, 6);
			}
			set
			{
				PlayerPrefs.SetString("sniperS", gameCenter.gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			}
		}

		/// <summary>
		/// Scales with the currently selected rifle, not with the rifle typeID names. For example,
		/// typeID 3 with sniperSelect 2 gives 10*2+5 = 25, and a typeID outside 1 to 6 gives 0.
		/// </summary>
		public static int GetSniperCoins(int typeID)
		{
			int result = 0;
			switch (typeID)
			{
			case 1:
				result = 2 * sniperSelect;
				break;
			case 2:
				result = 3 * sniperSelect + 2;
				break;
			case 3:
				result = 10 * sniperSelect + 5;
				break;
			case 4:
				result = 15 * sniperSelect + 8;
				break;
			case 5:
				result = 18 * sniperSelect + 11;
				break;
			case 6:
				result = 23 * sniperSelect + 14;
				break;
			}
			return result;
		}

		/// <summary>
		/// Base damage per typeID plus getGunUpgrade times a per-type factor times sniperSelect.
		/// For example, typeID 1 with rifle 1 at upgrade 3 gives 30 + 3*7 = 51, and a typeID
		/// outside 1 to 6 gives 0.
		/// </summary>
		public static int GetSniperDamage(int typeID)
		{
			int result = 0;
			int getGunUpgrade = gameCenter.guns.getGunUpgrade;
			switch (typeID)
			{
			case 1:
				result = 30 + getGunUpgrade * (7 * sniperSelect);
				break;
			case 2:
				result = 60 + getGunUpgrade * (13 * sniperSelect);
				break;
			case 3:
				result = 390 + getGunUpgrade * (30 * sniperSelect);
				break;
			case 4:
				result = 495 + getGunUpgrade * (41 * sniperSelect);
				break;
			case 5:
				result = 540 + getGunUpgrade * (45 * sniperSelect);
				break;
			case 6:
				result = 620 + getGunUpgrade * (55 * sniperSelect);
				break;
			}
			return result;
		}

		/// <summary>
		/// Upgrade level of the selected rifle, or 0 when sniperSelect is 0, which its setter
		/// allows.
		/// </summary>
		public static int getGunUpgrade
		{
			get
			{
				int result = 0;
				switch (sniperSelect)
				{
				case 1:
					result = sniperSVD;
					break;
				case 2:
					result = sniperSV98;
					break;
				case 3:
					result = sniperType88;
					break;
				case 4:
					result = sniperSteyrHs50;
					break;
				case 5:
					result = sniperNew_01;
					break;
				case 6:
					result = sniperNew_02;
					break;
				}
				return result;
			}
		}

		public static int sniperSVD
		{
			get
			{
				string defaultValue = gameCenter.gSecurity.Encrypt("0");
				int value = gameCenter.gSecurity.DecryptToInt(PlayerPrefs.GetString("sniper1", defaultValue));
				return Mathf.Min(value, 15);
			}
			set
			{
				PlayerPrefs.SetString("sniper1", gameCenter.gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			}
		}

		/// <summary>
		/// Rifles 2 to 6 read -1 until their key is first written, while rifle 1 starts at 0. At
		/// -1, typeID 2 with rifle 2 deals 60 - 26 = 34, below its base. Since writes store at
		/// least 0, -1 does not return once a rifle's key is written.
		/// </summary>
		public static int sniperSV98
		{
			get
			{
				string defaultValue = gameCenter.gSecurity.Encrypt("-1");
				int value = gameCenter.gSecurity.DecryptToInt(PlayerPrefs.GetString("sniper2", defaultValue));
				return Mathf.Min(value, 15);
			}
			set
			{
				PlayerPrefs.SetString("sniper2", gameCenter.gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			}
		}

		public static int sniperType88
		{
			get
			{
				string defaultValue = gameCenter.gSecurity.Encrypt("-1");
				int value = gameCenter.gSecurity.DecryptToInt(PlayerPrefs.GetString("sniper3", defaultValue));
				return Mathf.Min(value, 15);
			}
			set
			{
				PlayerPrefs.SetString("sniper3", gameCenter.gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			}
		}

		public static int sniperSteyrHs50
		{
			get
			{
				string defaultValue = gameCenter.gSecurity.Encrypt("-1");
				int value = gameCenter.gSecurity.DecryptToInt(PlayerPrefs.GetString("sniper4", defaultValue));
				return Mathf.Min(value, 15);
			}
			set
			{
				PlayerPrefs.SetString("sniper4", gameCenter.gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			}
		}

		public static int sniperNew_01
		{
			get
			{
				string defaultValue = gameCenter.gSecurity.Encrypt("-1");
				int value = gameCenter.gSecurity.DecryptToInt(PlayerPrefs.GetString("sniper5", defaultValue));
				return Mathf.Min(value, 15);
			}
			set
			{
				PlayerPrefs.SetString("sniper5", gameCenter.gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			}
		}

		public static int sniperNew_02
		{
			get
			{
				string defaultValue = gameCenter.gSecurity.Encrypt("-1");
				int value = gameCenter.gSecurity.DecryptToInt(PlayerPrefs.GetString("sniper6", defaultValue));
				return Mathf.Min(value, 15);
			}
			set
			{
				PlayerPrefs.SetString("sniper6", gameCenter.gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			}
		}
	}

	public static class purchaseItems
	{
		public const string codex = "YOUR_PURCHASE_CODE";

		public static buyI purchaseFinished = default(buyI);

		/// <summary>
		/// Coin amount for each product ID; an unknown ID gives 0.
		/// </summary>
		public static int getCoinsItems(string itemID)
		{
			int result = 0;
			switch (itemID)
			{
			case "coinspack_1":
				result = 4000;
				break;
			case "coinspack_2":
				result = 10000;
				break;
			case "coinspack_3":
				result = 30000;
				break;
			case "coinspack_4":
				result = 75000;
				break;
			case "coinspack_5":
				result = 230000;
				break;
			case "coinspack_6":
				result = 520000;
				break;
			}
			return result;
		}

		/// <summary>
		/// Reads totalCoins through its reconciling getter, so the sum starts from the clamped
		/// balance, then the setter writes it to all three keys. A negative amount lowers the
		/// balance, but no less than 0 is stored.
		/// </summary>
		public static void AddCoins(int coinsNumber)
		{
			gameCenter.totalCoins += coinsNumber;
			gameCenter.updateCoins = true;
		}
	}

	/// <summary>
	/// Seeds both highscore entries as wrapped "0" strings, so GetHighscoreDicInt works for them
	/// before any SetHighscoreDic call.
	/// </summary>
	static gameCenter()
	{
		gameVersion = string.Empty;
		adadAdIsAvilable = false;
		purMessage = string.Empty;
		gSecurity = new GameSecurity.StrConvert();
		updateCoins = false;
		inGame = false;
		pauseInSeconds = 0f;
		InLevelCoin = 0;
		challangeID = 0;
		highscoreDictionary = new Dictionary<string, string>();
		highscoreDictionary.Add("CurrentHighscore", GetStrDic("0"));
		highscoreDictionary.Add("BestHighscore", GetStrDic("0"));
	}

	/// <summary>
	/// Stored like the items counters, with a default of 51 and a read cap of 9010.
	/// </summary>
	public static int telegramFollow
	{
		get
		{
			string defaultValue = gSecurity.Encrypt("51");
			int value = gSecurity.DecryptToInt(PlayerPrefs.GetString("tf", defaultValue));
			return Mathf.Min(value, 9010);
		}
		set
		{
			PlayerPrefs.SetString("tf", gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
		}
	}

	/// <summary>
	/// The balance is kept under three keys, and the setter writes the same value to each.
	/// </summary>
	public static int totalCoins
	{
		get
		{
			string defaultValue = gSecurity.Encrypt("200");
			int copy1 = gSecurity.DecryptToInt(PlayerPrefs.GetString("coins", defaultValue));
			int copy2 = gSecurity.DecryptToInt(PlayerPrefs.GetString("xia", defaultValue));
			int copy3 = gSecurity.DecryptToInt(PlayerPrefs.GetString("picaman", defaultValue));
			// When the copies differ, the last true comparison below picks the result; for
			// example, copies 5, 3 and 4 give 3. When all three agree, that value is used.
			int result = copy3;
			if (copy1 > copy2)
			{
				result = copy2;
			}
			if (copy1 > copy3)
			{
				result = copy3;
			}
			if (copy2 > copy1)
			{
				result = copy1;
			}
			if (copy2 > copy3)
			{
				result = copy3;
			}
			if (copy3 > copy1)
			{
				result = copy1;
			}
			if (copy3 > copy2)
			{
				result = copy2;
			}
			// Negative results become 0. Every read, not only a write, leaves updateCoins set.
			if (result <= 0)
			{
				result = 0;
			}
			updateCoins = true;
			return Mathf.Min(result, 999999999);
		}
		set
		{
			PlayerPrefs.SetString("coins", gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			PlayerPrefs.SetString("xia", gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			PlayerPrefs.SetString("picaman", gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			updateCoins = true;
		}
	}

	public static int boolToInt(bool act)
	{
		// Maps true to 1 and false to 0, the inverse of intToBool.
		return act ? 1 : 0;
	}

	public static bool intToBool(int number)
	{
		return number != 0;
	}

	/// <summary>
	/// True once the key holds anything but its default text. Assigning false does nothing, so the
	/// flag cannot be cleared through this setter.
	/// </summary>
	public static bool removeAds
	{
		get
		{
			return PlayerPrefs.GetString("rad", "nakheir") != "nakheir";
		}
		set
		{
			if (value)
			{
				PlayerPrefs.SetString("rad", "hast");
			}
		}
	}

	/// <summary>
	/// Same three-copy scheme as totalCoins. The -1 default becomes 0 when nothing is stored, and
	/// the cap is 99999999.
	/// </summary>
	public static int bestHighscore
	{
		get
		{
			string defaultValue = gSecurity.Encrypt("-1");
			int copy1 = gSecurity.DecryptToInt(PlayerPrefs.GetString("bhighscore", defaultValue));
			int copy2 = gSecurity.DecryptToInt(PlayerPrefs.GetString("gpgox", defaultValue));
			int copy3 = gSecurity.DecryptToInt(PlayerPrefs.GetString("tikam", defaultValue));
			int result = copy3;
			if (copy1 > copy2)
			{
				result = copy2;
			}
			if (copy1 > copy3)
			{
				result = copy3;
			}
			if (copy2 > copy1)
			{
				result = copy1;
			}
			if (copy2 > copy3)
			{
				result = copy3;
			}
			if (copy3 > copy1)
			{
				result = copy1;
			}
			if (copy3 > copy2)
			{
				result = copy2;
			}
			if (result <= 0)
			{
				result = 0;
			}
			return Mathf.Min(result, 99999999);
		}
		set
		{
			PlayerPrefs.SetString("bhighscore", gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			PlayerPrefs.SetString("gpgox", gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
			PlayerPrefs.SetString("tikam", gSecurity.Encrypt(Mathf.Max(0, value).ToString()));
		}
	}

	/// <summary>
	/// Uses the record keyed by the current challangeID, so that field must be set first. A stored
	/// string equal to the plain "-" marker is returned as it is; anything else is decrypted.
	/// </summary>
	private static string challangesStore
	{
		get
		{
			string stored = PlayerPrefs.GetString("bchall" + challangeID, gSecurity.Encrypt("-"));
			if (stored == "-")
			{
				return stored;
			}
			return gSecurity.Decrypt(stored);
		}
		set
		{
			PlayerPrefs.SetString("bchall" + challangeID, gSecurity.Encrypt(value));
		}
	}

	/// <summary>
	/// An id of -1 writes the marker under whatever challangeID is already set and leaves that ID
	/// unchanged. Otherwise the eight fields are joined with "|", for example "3|1|0|2|10|0|5|500",
	/// and saved under chValue.id.
	/// </summary>
	public static void SetChallangesStore(challangeValue chValue)
	{
		if (chValue.id == -1)
		{
			challangesStore = "-";
			return;
		}
		string value = chValue.number + "|" + chValue.typeA + "|" + chValue.typeB + "|" + chValue.typeC + "|" + chValue.partA + "|" + chValue.partB + "|" + chValue.partC + "|" + chValue.totalCoinsAward;
		challangeID = chValue.id;
		challangesStore = value;
	}

	/// <summary>
	/// Leaves challangeID set to id. The marker yields an object with id -1; otherwise the fields
	/// are read back in the order SetChallangesStore wrote them.
	/// </summary>
	public static challangeValue GetChallangesStore(int id)
	{
		challangeValue chValue = new challangeValue();
		challangeID = id;
		chValue.id = -1;
		string stored = challangesStore;
		if (stored == "-")
		{
			return chValue;
		}
		StringReader stringReader = new StringReader(stored);
		// Only the first line is used; turning each "|" into a newline lets ReadLine step through
		// the fields one by one.
		string fields = stringReader.ReadLine();
		fields = fields.Replace("|", "\n");
		stringReader = new StringReader(fields);
		chValue.id = id;
		// With fewer than eight fields, ReadLine returns null and the call throws; a non-numeric
		// field makes int.Parse throw.
		chValue.number = int.Parse(stringReader.ReadLine().ToString());
		chValue.typeA = int.Parse(stringReader.ReadLine().ToString());
		chValue.typeB = int.Parse(stringReader.ReadLine().ToString());
		chValue.typeC = int.Parse(stringReader.ReadLine().ToString());
		chValue.partA = int.Parse(stringReader.ReadLine().ToString());
		chValue.partB = int.Parse(stringReader.ReadLine().ToString());
		chValue.partC = int.Parse(stringReader.ReadLine().ToString());
		chValue.totalCoinsAward = int.Parse(stringReader.ReadLine().ToString());
		return chValue;
	}

	/// <summary>
	/// upID / upRange is float division, and the tier is at least 1, rounded to the nearest
	/// integer. For example, upID 6 and upRange 5 give tier 1, so startingRateGem 10 and
	/// upgradeRateGem 3 yield 10 + 3*2*6 = 46. An upID of 0 returns startingRateGem.
	/// </summary>
	public static int GetUpgradeLevel(int upID, float upRange, int startingRateGem, int upgradeRateGem)
	{
		int tier = Mathf.RoundToInt(Mathf.Max(1f, upID / upRange));
		return startingRateGem + upgradeRateGem * (tier + 1) * upID;
	}

	/// <summary>
	/// Accepts any key, adding a new entry or replacing an existing one.
	/// </summary>
	public static void SetHighscoreDic(string str, string value)
	{
		highscoreDictionary[str] = GetStrDic(value);
	}

	/// <summary>
	/// Throws KeyNotFoundException for a key that was never set and is not seeded by the static
	/// constructor.
	/// </summary>
	public static int GetHighscoreDicInt(string str)
	{
		return GetStrDicToInt(highscoreDictionary[str]);
	}

	/// <summary>
	/// Removes every %r marker before parsing, so "%r42%r" gives 42; int.Parse throws on any other
	/// leftover text.
	/// </summary>
	private static int GetStrDicToInt(string str)
	{
		if (str.Contains("%r"))
		{
			str = str.Replace("%r", string.Empty);
		}
		return int.Parse(str);
	}

	private static float GetStrDicToFloat(string str)
	{
		if (str.Contains("%r"))
		{
			str = str.Replace("%r", string.Empty);
		}
		return float.Parse(str);
	}

	/// <summary>
	/// A string that already contains %r anywhere is returned exactly as given.
	/// </summary>
	private static string GetStrDic(string str)
	{
		if (!str.Contains("%r"))
		{
			str = "%r" + str + "%r";
		}
		return str;
	}

	/// <summary>
	/// Both bounds are inclusive. The draw covers start*10000..(end+1)*10000, so each value has an
	/// even share. A draw on a shared boundary goes to the lower value.
	/// </summary>
	public static int getRandomRange(int start, int end)
	{
		// Makes end inclusive. Both start*10000 and (end+1)*10000 must fit in an int, so end can
		// be at most 214747.
		end++;
		int scale = 10000;
		int drawEnd = end * scale;
		// The int overload excludes drawEnd; for example, start 1 and end 3 draw from 10000 to
		// 39999, and 25000 falls in bucket i = 2.
		int draw = UnityEngine.Random.Range(start * scale, drawEnd);
		int result = start;
		for (int i = start; i < end; i++)
		{
			int lower = i * scale;
			int upper = (i + 1) * scale;
			if (draw >= lower && draw <= upper)
			{
				result = i;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Same bucket mapping as getRandomRange, but draws from a new System.Random on each call
	/// instead of UnityEngine.Random.
	/// </summary>
	public static int getSystemRandom(int start, int end)
	{
		System.Random random = new System.Random();
		end++;
		int scale = 10000;
		int drawEnd = end * scale;
		int draw = random.Next(start * scale, drawEnd);
		int result = start;
		for (int i = start; i < end; i++)
		{
			int lower = i * scale;
			int upper = (i + 1) * scale;
			if (draw >= lower && draw <= upper)
			{
				result = i;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Truncates toward zero to a step set by the length of number.ToString(): 7 stays 7, 57 and
	/// 573 become 50 and 570, and 1234 becomes 1200. The minus sign counts toward the length, so -5
	/// becomes 0.
	/// </summary>
	public static int getRoundAuto(int number)
	{
		int step = 1;
		if (number.ToString().Length == 2)
		{
			step = 10;
		}
		if (number.ToString().Length == 3)
		{
			step = 10;
		}
		if (number.ToString().Length >= 4)
		{
			step = 100;
		}
		return (int)((float)number / step) * step;
	}
}
