/*
 * Builds, shows and stores three challenges, each made of text parts whose indices decide the
 * sentence, the coin reward and the event flags a play must reach. Start reads each slot from
 * gameCenter's store and regenerates slots whose stored id is negative. It then composes text and
 * reward, fills flags through RunPartA, RunPartB and RunPartC, and passes the record to
 * SetChallange, which writes the static buildNewChallanges array, xfw and the store. When the
 * panel is enabled after a build, GetChallange pays out each slot whose challangeEnabled is true,
 * marks those stored ids -1 and calls Start again. Start can also run from Awake on the first
 * launch, through ResetCurrentChallanges.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slot's stored record. Because it is a struct, the copy read from the store only changes the
/// store when it is passed back through SetChallange or SetChallangesStore.
/// </summary>
public struct challangeValue
{   
    /// <summary>
    /// Slot index from 0 to 2 when valid; SetChallange uses it as the array index, and a negative
    /// value makes Start regenerate the slot.
    /// </summary>
    public int id;
    public int number;
    public int typeA;
    public int typeB;
    public int typeC;
    public int partA;
    public int partB;
    public int partC;
    /// <summary>
    /// Coins scale with challenge level: level 3 gives 30 coins, and level 0 or below still gives
    /// 10.
    /// </summary>
    public int getCoinsNumber{get {return Mathf.Max (1, getChallangeNumber) * 10;}}
    /// <summary>
    /// Sum of the chosen parts' coinsValue plus getCoinsNumber; Start caps it before storing, and
    /// GetChallange pays out the stored value.
    /// </summary>
    public int totalCoinsAward;
    /// <summary>
    /// A reference type, so the same flag object ends up in buildNewChallanges and in xfw after
    /// SetChallange.
    /// </summary>
    public gEvetnts newEvents;
    /// <summary>
    /// Shown at the front of the challenge text and copied into isCurrentValue.
    /// </summary>
    public int getChallangeNumber { get { return gameCenter.GetUpgradeLevel(number, 15f, 0, 1) + 1; } }
}

/// <summary>
/// The UI pieces for one slot; gameChallange is indexed by the same slot number as
/// buildNewChallanges.
/// </summary>
[System.Serializable]
public class challangeGame
{
    public string challangeName;
    public PersianTextRealTime challangeFrame;
    public Text collectCoinsText;
    public Toggle toggleIsEnabled;
    public GameObject challagneFull;
    public Text challangeFullCoins;
    /// <summary>
    /// Raised by one at each payout, and used as the new level when a paid slot is rebuilt; Start
    /// lifts values of 0 or below to 1.
    /// </summary>
    public int currentID;
}

/// <summary>
/// Texts wrapped around the parts. challangeParts indices 0 to 3 are read by RunPartA, 4 to 11 by
/// RunPartB and 12 to 15 by RunPartC, so text and flags stay in step only if the array follows that
/// layout.
/// </summary>
[System.Serializable]
public class chaTextA
{
    public string startChallange;
    public string endChallange;
    public chaTextB[] challangeParts;
}
[System.Serializable]
public class chaTextB
{
    public string name;
    public string textPart;
    public int coinsValue;
    /// <summary>
    /// -1 means the part blocks nothing; any other value is a part index from 0 to 3 that must not
    /// be paired with it.
    /// </summary>
    public int blockID = -1;
}

/// <summary>
/// The runtime form of a challenge. SetChallange always creates it with challangeEnabled false, and
/// GetChallange pays out only entries where it is true.
/// </summary>
[System.Serializable]
public class gChallange
{
    public string name;
    public int stepLevels;
    public int currentLevel;
    public int coinsAward;
	public bool challangeEnabled;
    public gEvetnts newEvents;
    public int isCurrentValue;

    /// <summary>
    /// Returns false if any flag required by this challenge is not also set in newEv; extra flags
    /// in newEv do not fail it.
    /// </summary>
    public bool GetCompareChallanges(gEvetnts newEv)
    {
        // All sixteen checks run even after one fails; the result only goes from true to false.
        // Example: the challenge requires canHeadshot and withoutUsingSlowmotionItem, but newEv
        // has only canHeadshot, so the method returns false.
        bool eV = true;

        if (newEvents.canHeadshot == true && newEv.canHeadshot == false)
            eV = false;
        if (newEvents.consecutiveShooting == true && newEv.consecutiveShooting == false)
            eV = false;
        if (newEvents.withoutPlayerDamage == true && newEv.withoutPlayerDamage == false)
            eV = false;
        if (newEvents.withoutWrongInShooting == true && newEv.withoutWrongInShooting == false)
            eV = false;
        if (newEvents.withUsingSlowmotionItem == true && newEv.withUsingSlowmotionItem == false)
            eV = false;
        if (newEvents.withoutUsingSlowmotionItem == true && newEv.withoutUsingSlowmotionItem == false)
            eV = false;
        if (newEvents.withUsingKillingEnemiesItem == true && newEv.withUsingKillingEnemiesItem == false)
            eV = false;
        if (newEvents.withoutUsingKillingEnemiesItem == true && newEv.withoutUsingKillingEnemiesItem == false)
            eV = false;
        if (newEvents.withUsingHeadshotItem == true && newEv.withUsingHeadshotItem == false)
            eV = false;
        if (newEvents.withoutUsingHeadshotItem == true && newEv.withoutUsingHeadshotItem == false)
            eV = false;
        if (newEvents.withUsingBulletproofItem == true && newEv.withUsingBulletproofItem == false)
            eV = false;
        if (newEvents.withoutUsingBulletproofItem == true && newEv.withoutUsingBulletproofItem == false)
            eV = false;
        if (newEvents.SVDGunSelection == true && newEv.SVDGunSelection == false)
            eV = false;
        if (newEvents.scoutRifleGunSelection == true && newEv.scoutRifleGunSelection == false)
            eV = false;
        if (newEvents.QBU88GunSelection == true && newEv.QBU88GunSelection == false)
            eV = false;
        if (newEvents.SteyrHs50GunSelection == true && newEv.SteyrHs50GunSelection == false)
            eV = false;

        return eV;
    }
}


/// <summary>
/// Flag set shared by challenge requirements and recorded play events; RunPartA, RunPartB and
/// RunPartC set these flags but never clear them.
/// </summary>
[System.Serializable]
public class gEvetnts
{
    public int currentValue;
    public bool consecutiveShooting;
    public bool canHeadshot;
    public bool withoutWrongInShooting;
    public bool withoutPlayerDamage;
    public bool withoutUsingSlowmotionItem;
    public bool withUsingSlowmotionItem;
    public bool withoutUsingKillingEnemiesItem;
    public bool withUsingKillingEnemiesItem;
    public bool withoutUsingHeadshotItem;
    public bool withUsingHeadshotItem;
    public bool withoutUsingBulletproofItem;
    public bool withUsingBulletproofItem;

    public bool SVDGunSelection;
    public bool scoutRifleGunSelection;
    public bool QBU88GunSelection;
    public bool SteyrHs50GunSelection;
}


public class ChallangeScript : MonoBehaviour {

    public bool challangeUpdate;
    public challangeGame[] gameChallange;
    public chaTextA mainChallangeTexts;
    public GameObject startGame;

    /// <summary>
    /// Static handle to the last instance whose Start ran.
    /// </summary>
    public static ChallangeScript _mainchallange;
    public static bool collectChallange;

    /// <summary>
    /// Static, so every instance shares the same three entries, indexed by slot id.
    /// </summary>
    public static gChallange[] buildNewChallanges = null;
    /// <summary>
    /// Set only by ResetCurrentChallanges. It forces every slot to regenerate without raising its
    /// stored number, and Start clears it at the end.
    /// </summary>
    bool newChallange;
    /// <summary>
    /// Mirror of each slot's flag object, filled by SetChallange at the slot's id.
    /// </summary>
    public gEvetnts[] xfw = new gEvetnts[3];
    /// <summary>
    /// True after a full Start, which tells the next OnEnable to run the payout instead of only
    /// showing the start button.
    /// </summary>
    bool lastBuildChallange;
    /// <summary>
    /// Set by GetChallange so the following rebuild takes each regenerated slot's level from
    /// currentID.
    /// </summary>
    bool nextBuildChallange;

    public void Awake()
    {
        // On the first launch the key is absent, so the default matches; the challenges are reset
        // once and the key is overwritten, so later launches skip this block.
        if (PlayerPrefs.GetString("oixxv", "1x01") == "1x01")
        {
            PlayerPrefs.SetString("oixxv", "1x00");
            ResetCurrentChallanges();
        }  
    }



    void OnEnable()
    {
		// After a build, enabling the panel first pays out completed challenges and rebuilds them;
		// otherwise the start button appears after a delay.
		if (lastBuildChallange) {
			startGame.SetActive (false);
			StartCoroutine (GetChallange());
		} else {		
			// Invoke finds the method by its name, so renaming startTimer breaks this call without
			// a compile error.
			Invoke ("startTimer", 1.1f);
		}
		// Cleared on every enable, whichever branch ran.
		collectChallange = false;
    }

	void startTimer()
	{
		startGame.SetActive (true);
	}

	void Start () {		
		_mainchallange = this;
        // This is replaced on every call, including calls from GetChallange and
        // ResetCurrentChallanges.
        buildNewChallanges = new gChallange[3];

		for (int i = 0; i < gameChallange.Length; i++)
		{
			// A copy of the stored record; edits below reach the store only through SetChallange
			// at the end of the loop.
			challangeValue getValue = gameCenter.GetChallangesStore (i);
            // A fresh flag object on every build, so flags are always rebuilt from the parts and
            // nothing from an earlier build carries over, even for slots that are not regenerated.
            getValue.newEvents = new gEvetnts();
			bool gameMust = false;
			// Reset to 16 first, because the size checks below only override it for some text
			// lengths.
			gameChallange [i].challangeFrame.GetComponent<Text>().fontSize = 16;

			if (gameChallange [i].currentID <= 0)
				gameChallange [i].currentID = 1;

            if (newChallange == false) {
                // A stored level above 1 overrides the slot's currentID. Example: stored number 4
                // sets currentID to 4; stored number 1 leaves currentID as it was.
                if (getValue.number > 1)
                    gameChallange[i].currentID = getValue.number;
            } else {
                // A negative id forces regeneration of every slot below.
                getValue.id = -1;
            }
            Debug.Log(getValue.id);

            // gameMust records that the parts must be picked now; when it is false, the stored
            // types and parts are reused, so the text and reward come out the same as before.
            if (getValue.id < 0)
			{
				
				gameMust = true;
				// If getRandomRange shares Random.Range's int semantics, (0, 1) always yields 0.
				getValue.typeA = gameCenter.getRandomRange(0, 1);
				getValue.typeB = gameCenter.getRandomRange(0, 1);
				getValue.typeC = gameCenter.getRandomRange(0, 1);
				getValue.id = i;

				// A stored number goes up by one level on regeneration, except during a forced
				// reset. After a payout, the slot's currentID is used instead.
				if (getValue.number <= 0) {
					getValue.number = gameChallange [i].currentID;
				} else {
					if(newChallange == false)
						getValue.number++;
				}
				if(nextBuildChallange)
					getValue.number = gameChallange [i].currentID;
				
				// All parts start at -1, so a part index that a branch never picks stays unused.
				getValue.partA = -1; getValue.partB = -1; getValue.partC = -1;

				if (i == 0) {
					// The Random.Range int upper bound is exclusive, so (0, 3) picks from 0 to 2
					// and (4, 11) from 4 to 10.
					getValue.partA = getSystemRandom (0, 3); //A
				}else if (i == 1) {
					getValue.partA = getSystemRandom (4, 11); //B
				}
				else if (i == 2) {
					getValue.partB = getSystemRandom (4, 11); //B
				}
			} 

			// Used as the exclusive upper bound for the rifle part picks in slot 2. Example: with
			// 16 parts, a level of 5 or below picks 12 or 13, and a higher level picks from 12 to
			// 15.
			int availableChallange = mainChallangeTexts.challangeParts.Length;

			// The last two parts are held back for challenges at level 5 and below, narrowing the
			// rifle range chosen from 12.
			if (getValue.number <= 5) {
				availableChallange -= 2;		
			}

			// Slot 0 uses parts 0 to 3, slot 1 uses item parts from 4 to 10 with an optional part
			// from 0 to 2, and slot 2 always includes a rifle part.
			if (i < 2) {

				if (i == 0) {
                    Debug.Log(getValue.typeA + " , " + getValue.partA);
                    // Slot 0 uses part 0 alone. Otherwise part 0 is paired with a part from 1 to
                    // 2, and both set flags through RunPartA.
                    if ((getValue.typeA == 0 && getValue.partA == 0)) {
						gameChallange [i].challangeFrame.text = getValue.getChallangeNumber + " " + mainChallangeTexts.startChallange + mainChallangeTexts.challangeParts [getValue.partA].textPart + mainChallangeTexts.endChallange;

						getValue.totalCoinsAward = mainChallangeTexts.challangeParts [getValue.partA].coinsValue + getValue.getCoinsNumber;
						gameChallange [i].collectCoinsText.text = "+" + getValue.totalCoinsAward;

						getValue.newEvents = RunPartA (getValue.partA, getValue.newEvents);
					} else {
						// Part 0 is fixed as the first half of the sentence, and partA becomes the
						// second half.
						getValue.partB = 0;
						if (gameMust) {
							// Without regeneration, the stored partA from the previous build is
							// kept.
							getValue.partA = getSystemRandom (1, 3);							
						}

						gameChallange [i].challangeFrame.text = getValue.getChallangeNumber + " " + mainChallangeTexts.startChallange + mainChallangeTexts.challangeParts [getValue.partB].textPart + mainChallangeTexts.challangeParts [getValue.partA].textPart + mainChallangeTexts.endChallange;

						getValue.totalCoinsAward = mainChallangeTexts.challangeParts [getValue.partA].coinsValue + mainChallangeTexts.challangeParts [getValue.partB].coinsValue + getValue.getCoinsNumber;
						gameChallange [i].collectCoinsText.text = "+" + getValue.totalCoinsAward;

						getValue.newEvents = RunPartA (getValue.partA, getValue.newEvents);
						getValue.newEvents = RunPartA (getValue.partB, getValue.newEvents);
					}
				} else {
					// typeB 0 means a single item part; partA here holds an index from 4 to 10, so
					// it goes to RunPartB rather than RunPartA.
					if (getValue.typeB == 0) {
						if (gameMust) {
							getValue.partA = getSystemRandom (4, 11);
							Debug.Log (getValue.partA + " , " + getValue.partB + " , " + getValue.partC);
						}
						gameChallange [i].challangeFrame.text = getValue.getChallangeNumber + " " + mainChallangeTexts.startChallange + mainChallangeTexts.challangeParts [getValue.partA].textPart + mainChallangeTexts.endChallange;

						getValue.totalCoinsAward = mainChallangeTexts.challangeParts [getValue.partA].coinsValue + getValue.getCoinsNumber;
						gameChallange [i].collectCoinsText.text = "+" + getValue.totalCoinsAward;

						getValue.newEvents = RunPartB (getValue.partA, getValue.newEvents);
					} else {
						if (gameMust) {
							getValue.partA = getSystemRandom (0, 3);
							getValue.partB = getSystemRandom (4, 11);	

							// A part with a blockID excludes that part from the pairing; when the
							// pick collides, it is moved to blockID + 1.
							if (mainChallangeTexts.challangeParts [getValue.partB].blockID > -1) {
								getValue.partA = getSystemRandom (0, 3);
								if (getValue.partA == mainChallangeTexts.challangeParts [getValue.partB].blockID)
									getValue.partA =  mainChallangeTexts.challangeParts [getValue.partB].blockID + 1;
							}

							Debug.Log (getValue.partA + " , " + getValue.partB + " , " + getValue.partC);
						}
						// The text is built in a fixed order, and RunPartA and RunPartB must
						// receive the indices in matching ranges, or no flag is set.
						gameChallange [i].challangeFrame.text = getValue.getChallangeNumber + " " + mainChallangeTexts.startChallange + mainChallangeTexts.challangeParts [getValue.partA].textPart + "و " + mainChallangeTexts.challangeParts [getValue.partB].textPart + mainChallangeTexts.endChallange;

						getValue.totalCoinsAward = mainChallangeTexts.challangeParts [getValue.partA].coinsValue + mainChallangeTexts.challangeParts [getValue.partB].coinsValue + getValue.getCoinsNumber;
						gameChallange [i].collectCoinsText.text = "+" + getValue.totalCoinsAward;

						getValue.newEvents = RunPartA (getValue.partA, getValue.newEvents);
						getValue.newEvents = RunPartB (getValue.partB, getValue.newEvents);
					}
				}

			} else {
                // Slot 2 pairs a rifle part from 12 or above with a part from 4 to 10. RunPartC
                // only recognises ids 12 to 15.
                if(gameMust)
				{
					// partA carries the rifle index here, so RunPartC, not RunPartA, must read it
					// below.
					getValue.partA = getSystemRandom (12,availableChallange);
					getValue.partB = getSystemRandom (4, 11);
                    Debug.Log(getValue.partA + " , " + getValue.partB + " , " + getValue.partC);
                } 
                // typeC 0 is rifle plus item; otherwise a part from 0 to 2 is added, and the
                // indices move to partB and partC.
                if (getValue.typeC == 0) {                    
                    gameChallange [i].challangeFrame.text = getValue.getChallangeNumber + " " + mainChallangeTexts.startChallange + mainChallangeTexts.challangeParts [getValue.partA].textPart + mainChallangeTexts.challangeParts [getValue.partB].textPart + mainChallangeTexts.endChallange;
					
                    getValue.totalCoinsAward = mainChallangeTexts.challangeParts [getValue.partA].coinsValue + mainChallangeTexts.challangeParts [getValue.partB].coinsValue + getValue.getCoinsNumber;
					gameChallange [i].collectCoinsText.text = "+" + getValue.totalCoinsAward;

					getValue.newEvents = RunPartC (getValue.partA, getValue.newEvents);
					getValue.newEvents = RunPartB (getValue.partB, getValue.newEvents);
				} else {
					if (gameMust) {
						getValue.partA = getSystemRandom (0, 3);
						getValue.partB = getSystemRandom (12, availableChallange);
						getValue.partC = getSystemRandom (4, 11); //B

						// The same blockID rule as in slot 1, applied against the item part in
						// partC.
						if (mainChallangeTexts.challangeParts [getValue.partC].blockID > -1) {
							getValue.partA = getSystemRandom (0, 3);
							if (getValue.partA == mainChallangeTexts.challangeParts [getValue.partC].blockID)
								getValue.partA =  mainChallangeTexts.challangeParts [getValue.partC].blockID + 1;
						}

						Debug.Log (getValue.partA + " , " + getValue.partB + " , " + getValue.partC);
					}
					gameChallange [i].challangeFrame.text = getValue.getChallangeNumber + " " + mainChallangeTexts.startChallange + mainChallangeTexts.challangeParts [getValue.partA].textPart + mainChallangeTexts.challangeParts [getValue.partB].textPart + "و " + mainChallangeTexts.challangeParts [getValue.partC].textPart + mainChallangeTexts.endChallange;

					getValue.totalCoinsAward = mainChallangeTexts.challangeParts [getValue.partA].coinsValue + mainChallangeTexts.challangeParts [getValue.partB].coinsValue + mainChallangeTexts.challangeParts [getValue.partC].coinsValue + getValue.getCoinsNumber;
					gameChallange [i].collectCoinsText.text = "+" + getValue.totalCoinsAward;

					getValue.newEvents = RunPartA (getValue.partA, getValue.newEvents);
					getValue.newEvents = RunPartC (getValue.partB, getValue.newEvents);
					getValue.newEvents = RunPartB (getValue.partC, getValue.newEvents);
				}



               
			}
			// The reward is capped at 8000 coins before it is stored.
			getValue.totalCoinsAward = Mathf.Min(getValue.totalCoinsAward, 8000);
			// Set to Store !
			SetChallange (getValue);

			// Longer texts get a smaller font: under 56 characters gives 20, 56 to 63 gives 18, 73
			// and above gives 14, and 64 to 72 keeps 16.
			if (gameChallange [i].challangeFrame.text.Length >= 73) {
				gameChallange [i].challangeFrame.GetComponent<Text>().fontSize = 14;
			} 
			if (gameChallange [i].challangeFrame.text.Length < 56) {
				gameChallange [i].challangeFrame.GetComponent<Text>().fontSize = 20;
			} 
			if (gameChallange [i].challangeFrame.text.Length >= 56 && gameChallange [i].challangeFrame.text.Length < 64) {
                gameChallange[i].challangeFrame.GetComponent<Text>().fontSize = 18;
			}

			// Raised only once the text and font size are final.
			gameChallange [i].challangeFrame.updateText = true;
		}

        // The flags are reset so that a later plain Start reads the stored numbers again, and
        // lastBuildChallange makes the next OnEnable pay out.
        nextBuildChallange = false;
        lastBuildChallange = true;
        newChallange = false;
    }

	/// <summary>
	/// Stores the challenge by id, so id must be 0 to 2, and mirrors its flags into xfw.
	/// </summary>
	void SetChallange(challangeValue chValue)
	{
		// Built only for the log line; the store receives the struct itself.
		string convertChallange = chValue.number +"|"+ chValue.typeA +"|"+ chValue.typeB +"|"+ chValue.typeC+"|"+ chValue.partA+"|"+ chValue.partB+"|"+ chValue.partC;
        Debug.Log(chValue.id + " , " + convertChallange);
        // The entry is replaced, so a challangeEnabled set on the previous object is lost once the
        // slot is rebuilt.
        buildNewChallanges[chValue.id] = new gChallange ();
		buildNewChallanges [chValue.id].name = "Challange_0"+chValue.id;
		buildNewChallanges [chValue.id].coinsAward = chValue.totalCoinsAward;
		buildNewChallanges [chValue.id].stepLevels = 3;
		buildNewChallanges [chValue.id].currentLevel = chValue.number;
		buildNewChallanges [chValue.id].challangeEnabled = false;
		buildNewChallanges [chValue.id].newEvents = chValue.newEvents;
        // The same object as buildNewChallanges[id].newEvents, so a change through either is seen
        // by both.
        xfw[chValue.id] = chValue.newEvents;
        buildNewChallanges [chValue.id].isCurrentValue = chValue.getChallangeNumber;
        gameCenter.SetChallangesStore(chValue);
	}

	/// <summary>
	/// First pays out each enabled challenge with staggered delays, then clears those slots and
	/// marks their stored id -1 so Start regenerates them.
	/// </summary>
	IEnumerator GetChallange ()
	{
		// Relies on Start having filled all three entries; a null entry would throw here.
		for (int i = 0; i < buildNewChallanges.Length; i++) {			
			if (buildNewChallanges [i].challangeEnabled) {
				yield return new WaitForSeconds (0.25f);

				// The stored copy holds the capped award, so the amount paid matches the "+" text
				// shown earlier.
				challangeValue chValue = gameCenter.GetChallangesStore(i);

				gameChallange [i].toggleIsEnabled.isOn = true;
				gameChallange [i].challagneFull.SetActive(true);

				gameChallange [i].challangeFullCoins.text = "+" + chValue.totalCoinsAward;
				// Coins are added once per enabled challenge per call.
				gameCenter.totalCoins += chValue.totalCoinsAward;

				// Example: currentID 2 becomes 3, and the rebuild below gives that slot level 3
				// because nextBuildChallange is set.
				gameChallange [i].currentID++;
			

				yield return new WaitForSeconds (0.8f);
			}
		}

		// Reads the same buildNewChallanges entries as the first loop, so exactly the slots that
		// were paid are cleared.
		for (int i = 0; i < buildNewChallanges.Length; i++) {			
			if (buildNewChallanges [i].challangeEnabled) {
				challangeValue chValue = gameCenter.GetChallangesStore(i);

				gameChallange [i].toggleIsEnabled.isOn = false;
				gameChallange [i].challagneFull.SetActive(false);

				gameChallange [i].challangeFrame.text = "-";
				gameChallange [i].challangeFrame.updateText = true;

				yield return new WaitForSeconds (0.5f);

				// A negative id makes the next Start regenerate this slot, while unpaid slots keep
				// their stored parts.
				chValue.id = -1;
				gameCenter.SetChallangesStore(chValue);
			}
		}

        lastBuildChallange = false;
        nextBuildChallange = true;		

		startGame.SetActive (true);

        // Rebuilding happens only after all payouts and clears finish.
        Start();
    }

    /// <summary>
    /// Forces all three slots to regenerate. Stored numbers above 0 are kept as they are, and
    /// numbers of 0 or below take currentID.
    /// </summary>
    public void ResetCurrentChallanges()
    {
        newChallange = true;
        lastBuildChallange = false;
        nextBuildChallange = false;
        Start();
    }

    void Update()
    {
        // Runs only in the editor during play mode, where pressing q rebuilds every challenge.
        if (Application.isEditor && Application.isPlaying)
            if (Input.GetKeyDown("q"))
            {
                ResetCurrentChallanges();
                
            }
    }

    /// <summary>
    /// Sets a flag only for ids 0 to 3; any other id returns chValue unchanged.
    /// </summary>
    gEvetnts RunPartA(int id, gEvetnts chValue)
    {
        // The passed object is modified and returned, so calls chain on one gEvetnts.
        if (id == 0)
        {
            chValue.consecutiveShooting = true;
        }
        if(id == 1)
        {
            chValue.canHeadshot = true;
        }
        if(id == 2)
        {
            chValue.withoutWrongInShooting = true;
        }
        if(id == 3)
        {
            chValue.withoutPlayerDamage = true;
        }

        return chValue;
    }

    /// <summary>
    /// Recognises ids 4 to 11; other ids, including -1, leave the flags untouched.
    /// </summary>
    gEvetnts RunPartB(int id, gEvetnts chValue)
    {
        if (id == 4)
        {
            chValue.withoutUsingSlowmotionItem = true;
        }
        if (id == 5)
        {
            chValue.withUsingSlowmotionItem = true;
        }
        if (id == 6)
        {
            chValue.withoutUsingKillingEnemiesItem = true;
        }
        if (id == 7)
        {
            chValue.withUsingKillingEnemiesItem = true;
        }
        if (id == 8)
        {
            chValue.withoutUsingHeadshotItem = true;
        }
        if (id == 9)
        {
            chValue.withUsingHeadshotItem = true;
        }
        if (id == 10)
        {
            chValue.withoutUsingBulletproofItem = true;
        }
        if (id == 11)
        {
            chValue.withUsingBulletproofItem = true;
        }

        return chValue;
    }

    /// <summary>
    /// Recognises ids 12 to 15; with the reduced range at low levels, only 12 and 13 can reach it.
    /// </summary>
    gEvetnts RunPartC(int id, gEvetnts chValue)
    {
        if (id == 12)
        {
            chValue.SVDGunSelection = true;
        }
        if (id == 13)
        {
            chValue.scoutRifleGunSelection = true;
        }
        if (id == 14)
        {
            chValue.QBU88GunSelection = true;
        }
        if (id == 15)
        {
            chValue.SteyrHs50GunSelection = true;
        }

        return chValue;
    }


	/// <summary>
	/// Every part pick in Start goes through here, so each range passed to it is an exclusive upper
	/// bound.
	/// </summary>
	public int getSystemRandom(int start, int end){
		// This is Unity's Random, so the end value is never returned.
		return Random.Range(start, end);
	}
}
