/*
 * Drives one shop card. With a negative itemID it is a gun card that can be unlocked, upgraded and
 * selected; otherwise it is a consumable item card that can be bought and, for IDs above 1,
 * upgraded. All progress lives in gameCenter, reached through the gunUpgradeLevel and
 * itemsUpgradeLevel properties, which pick a field by gunNumber or itemID. Each purchase method
 * checks coins, deducts them, raises the stored value, plays the optional sound and calls
 * UpgradeUpdate to redraw the card; when coins fall short it opens gameCenter.shopMenu instead.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class upMenu{
	public int gunNumber;
	public bool unlockGunEnabled;
	/// <summary>
	/// Prices are text between '#' markers and are parsed by stripping them, so "#1000#" costs
	/// 1000; the rest must parse as an int.
	/// </summary>
	public string unlockGunCoinNumber = ("#1000#");
	public int upgradeLevel;
	public float scaleUpgrade = 20;
	
	public Text upgradeCoins;
	public Button upgradeButton;
	public Button upgradeButtonFinished;
	public Button selectButton;
	public GameObject mainGunRoot;
	public GameObject lockGunRoot;
	public Text unlockCoinsNumber;
	public Toggle[] upgradeIcons;
}
[System.Serializable]
public class buyMenu{
	public Text itemCoins;
	public Text itemCounterText;
	public Button itemButton;
	/// <summary>
	/// -1 marks a gun card; 1 to 4 choose which gameCenter.items counter the card sells.
	/// </summary>
	public int itemID = -1;
	public string itemCoinNumber = ("#100#");
	
}
public class UpgradeMenu : MonoBehaviour {
	public upMenu upgradeStore;
	public buyMenu shopStore;
	public AudioSource aSource;
	/// <summary>
	/// Shared by every card, so selecting one gun greys out only that gun's select button across
	/// all gun cards.
	/// </summary>
	static int selectGunsStatic = 1;
	void OnEnable () {
		// The first UpgradeUpdate also sets unlockGunEnabled through the gunUpgradeLevel getter,
		// which the log line then reads.
		UpgradeUpdate ();
		Debug.Log ("GunID: " + upgradeStore.gunNumber + " , " + gunUpgradeLevel + " , " + upgradeStore.unlockGunEnabled);
		// Gun cards reload the shared selection from gameCenter on each enable.
		if(shopStore.itemID < 0){
			
			
			selectGunsStatic = gameCenter.guns.sniperSelect;
		}
		UpgradeUpdate ();
	}

	void Update () {
		// Gun cards refresh the select button every frame; it is disabled only for the selected,
		// unlocked gun.
		if(shopStore.itemID < 0){
			if(selectGunsStatic == upgradeStore.gunNumber && upgradeStore.unlockGunEnabled){
				
				upgradeStore.selectButton.interactable = false;
			}
			else{
				
				upgradeStore.selectButton.interactable = true;
			}
		}
	}

	public void SelectGun(){
		gameCenter.guns.sniperSelect = upgradeStore.gunNumber;
		selectGunsStatic = upgradeStore.gunNumber;
		if(aSource){
			aSource.Play();
		}
	}
	
	public void UpgradeUpdate(){


		if(shopStore.itemID < 0){
			UpgradeSystem();
		}
		else{
			int itemCounter = 0;
			
			if(shopStore.itemID == 1)itemCounter = gameCenter.items.killTotalEnemies;
			
			if(shopStore.itemID == 2)itemCounter = gameCenter.items.slowMotionItem;

			if(shopStore.itemID == 3)itemCounter = gameCenter.items.headshotItem;

			if(shopStore.itemID == 4)itemCounter = gameCenter.items.bulletproofItem;

			// Buying stops once 999 of an item are held.
			if(itemCounter >= 999){
				
				shopStore.itemButton.interactable = false;
			}
			else{
				
				shopStore.itemButton.interactable = true;
			}
			shopStore.itemCounterText.text = itemCounter.ToString();
			shopStore.itemCoins.text = getFixedCoinNumber.ToString();
			
			// Item 1 has no upgrade level in itemsUpgradeLevel, so only items 2 to 4 show upgrade
			// progress.
			if(shopStore.itemID > 1){
				UpgradeItemsSystem();
			}
				
		}
	}
	void UpgradeSystem(){
		if(upgradeStore.unlockGunEnabled){
			upgradeStore.lockGunRoot.SetActive(false);
			upgradeStore.mainGunRoot.SetActive(true);
			
			upgradeStore.upgradeCoins.text = getNeedCoins.ToString();
			
			
			
			
			// At full level the stored value is clamped to the icon count, and the upgrade button
			// is swapped for the finished button.
			if(gunUpgradeLevel >= upgradeStore.upgradeIcons.Length){
				
				gunUpgradeLevel = upgradeStore.upgradeIcons.Length;
				upgradeStore.upgradeCoins.text = "-";
				upgradeStore.upgradeButton.interactable = false;
				upgradeStore.upgradeButton.gameObject.SetActive(false);
				upgradeStore.upgradeButtonFinished.gameObject.SetActive(true);
			}
			
			// Icons up to the current level are ticked; this loop never unticks any.
			for (int i = 0; i < upgradeStore.upgradeIcons.Length; i++) {
				if(gunUpgradeLevel >= i + 1){
					
					upgradeStore.upgradeIcons[i].isOn = true;
				}
			}
		}
		else{
			upgradeStore.lockGunRoot.SetActive(true);
			upgradeStore.mainGunRoot.SetActive(false);
			upgradeStore.unlockCoinsNumber.text = getUnlockGunCoinNumber.ToString();
		}
	}
	void UpgradeItemsSystem(){
		upgradeStore.mainGunRoot.SetActive(true);
		
		upgradeStore.upgradeCoins.text = getNeedItemsCoins.ToString();
		
		
		
		
		if(itemsUpgradeLevel >= upgradeStore.upgradeIcons.Length){
			
			itemsUpgradeLevel = upgradeStore.upgradeIcons.Length;
			upgradeStore.upgradeCoins.text = "-";
			upgradeStore.upgradeButton.interactable = false;
			upgradeStore.upgradeButton.gameObject.SetActive(false);
			upgradeStore.upgradeButtonFinished.gameObject.SetActive(true);
		}
		
		for (int i = 0; i < upgradeStore.upgradeIcons.Length; i++) {
			if(itemsUpgradeLevel >= i + 1){
				
				upgradeStore.upgradeIcons[i].isOn = true;
			}
		}

	}
	int getFixedCoinNumber {
		get{
			return int.Parse(shopStore.itemCoinNumber.Replace("#", string.Empty));
		}
	}
	int getUnlockGunCoinNumber{
		get{
			return int.Parse(upgradeStore.unlockGunCoinNumber.Replace("#", string.Empty));
		}
	}
	public void BuyNewItems(){
		Debug.Log (gameCenter.totalCoins + " , " + getFixedCoinNumber);
		if (gameCenter.totalCoins < getFixedCoinNumber) {
			Debug.Log ("Coin is not found!");
			
			if(gameCenter.shopMenu){
				gameCenter.shopMenu.SetActive (true);
			}
			
			return;
		}


		
		gameCenter.totalCoins -= getFixedCoinNumber;
		

		if(shopStore.itemID == 1)gameCenter.items.killTotalEnemies++;

		if(shopStore.itemID == 2)gameCenter.items.slowMotionItem++;

		if(shopStore.itemID == 3)gameCenter.items.headshotItem++;

		if(shopStore.itemID == 4)gameCenter.items.bulletproofItem++;
		if(aSource){
			aSource.Play();
		}
		UpgradeUpdate ();
		
	}
	public void UnlockGun(){
		Debug.Log (gameCenter.totalCoins + " , " + getUnlockGunCoinNumber);
		if (gameCenter.totalCoins < getUnlockGunCoinNumber) {
			Debug.Log ("Coin is not found!");
			
			if(gameCenter.shopMenu){
				gameCenter.shopMenu.SetActive (true);
			}
			
			return;
		}
		
		gameCenter.totalCoins -= getUnlockGunCoinNumber;
		
		upgradeStore.unlockGunEnabled = true;
		// Setting level 0 also counts as unlocked, since the getter treats any non-negative level
		// that way.
		gunUpgradeLevel = 0;
		if(aSource){
			aSource.Play();
		}
		UpgradeUpdate ();
		
	}
	public int getNeedCoins{
		get{
			return GetUpgradeCoins(gunUpgradeLevel, upgradeStore.scaleUpgrade);
		}
	}
	public int getNeedItemsCoins{
		get{
			return GetUpgradeCoins(itemsUpgradeLevel, upgradeStore.scaleUpgrade);
		}
	}
	public void StartNewItemsUpgrade(){
		
		Debug.Log (gameCenter.totalCoins + " , " + getNeedItemsCoins);
		// Also refuses at full level; the shop opens only when coins are short.
		if (gameCenter.totalCoins < getNeedItemsCoins || itemsUpgradeLevel >= upgradeStore.upgradeIcons.Length) {
			Debug.Log ("Coin is not found!");
			
			if(gameCenter.totalCoins < getNeedItemsCoins && gameCenter.shopMenu){
				gameCenter.shopMenu.SetActive (true);
			}
			
			return;
		}
		
		gameCenter.totalCoins -= getNeedItemsCoins;
		
		itemsUpgradeLevel++;
		
		if(aSource){
			aSource.Play();
		}
		UpgradeUpdate ();
	}
	public void StartNewUpgrade(){

		Debug.Log (gameCenter.totalCoins + " , " + getNeedCoins);
		if (gameCenter.totalCoins < getNeedCoins || gunUpgradeLevel >= upgradeStore.upgradeIcons.Length) {
			Debug.Log ("Coin is not found!");

			if(gameCenter.totalCoins < getNeedCoins && gameCenter.shopMenu){
				gameCenter.shopMenu.SetActive (true);
			}

			return;
		}

		gameCenter.totalCoins -= getNeedCoins;
		
		gunUpgradeLevel++;
		
		if(aSource){
			aSource.Play();
		}
		UpgradeUpdate ();
	}
	
	int GetUpgradeCoins(int level, float scale){
		int intCoins = 0;
		// Cost is (level + 1) / scale * 1000 * (level + 2), rounded down to tens below 1000 and to
		// hundreds from 1000. Example: scale 20, level 0 gives 100; scale 30, level 6 gives 1866,
		// cut to 1800.
		float coins = ((level + 1)/scale) * 1000f * ((level + 2)/1f);
		int roundoffRange = 10;
		if(((int)coins).ToString().Length < 4){
			
			roundoffRange = 10;
		}
		else{
			
			roundoffRange = 100;
		}
		intCoins = ((int)(coins/roundoffRange)) * roundoffRange;
		
		return intCoins;
	}
	
	int gunUpgradeLevel {
		// Reads the level of the gun chosen by gunNumber. A gunNumber of 1 or lower maps to the
		// first gun field, and any other unmapped number reads 0.
		get{
			int gunLevel = 0;

			if(upgradeStore.gunNumber <= 1) gunLevel = gameCenter.guns.sniperSVD;
			if(upgradeStore.gunNumber == 2) gunLevel = gameCenter.guns.sniperSV98;
			if(upgradeStore.gunNumber == 3) gunLevel = gameCenter.guns.sniperType88;
			if(upgradeStore.gunNumber == 4) gunLevel = gameCenter.guns.sniperSteyrHs50;
			if(upgradeStore.gunNumber == 5) gunLevel = gameCenter.guns.sniperNew_01;
			if(upgradeStore.gunNumber == 6) gunLevel = gameCenter.guns.sniperNew_02;
			// Any level of 0 or more marks the gun unlocked, so only a negative stored level keeps
			// a gun locked; reading this property can therefore set unlockGunEnabled.
			if(gunLevel >= 0)upgradeStore.unlockGunEnabled = true;
			return gunLevel;
		}
		set{
			if(upgradeStore.gunNumber <= 1) gameCenter.guns.sniperSVD = value;
			if(upgradeStore.gunNumber == 2) gameCenter.guns.sniperSV98 = value;
			if(upgradeStore.gunNumber == 3) gameCenter.guns.sniperType88 = value;
			if(upgradeStore.gunNumber == 4) gameCenter.guns.sniperSteyrHs50 = value;
			if(upgradeStore.gunNumber == 5) gameCenter.guns.sniperNew_01 = value;
			if(upgradeStore.gunNumber == 6) gameCenter.guns.sniperNew_02 = value;
		}
	}

	int itemsUpgradeLevel {
		// Only items 2 to 4 have an upgrade level; other IDs read 0, and writes to them are
		// ignored.
		get{
			int itemLevel = 0;
			
			
			if(shopStore.itemID == 2) itemLevel = gameCenter.items.slowMotionItem_upgrade;

			if(shopStore.itemID == 3) itemLevel = gameCenter.items.headshotItem_upgrade;

			if(shopStore.itemID == 4) itemLevel = gameCenter.items.bulletproofItem_upgrade;

			return itemLevel;
		}
		set{

			if(shopStore.itemID == 2) gameCenter.items.slowMotionItem_upgrade = value;

			if(shopStore.itemID == 3) gameCenter.items.headshotItem_upgrade = value;

			if(shopStore.itemID == 4) gameCenter.items.bulletproofItem_upgrade = value;
		}
	}

}
