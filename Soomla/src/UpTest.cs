/*
 * Debug overlay that, while activeClass is ticked, uses OnGUI to draw boxes with upgrade cost
 * values computed from the serialized upSystem settings.
 */
using UnityEngine;

[System.Serializable]
public class upSystem{
	public bool activeClass;
	public int mainUpgradeID = 1;
	public float startingRateGem = 1.05f;
	public int needUpgradeOnGem = 20;
	public int needUpgradeOnGemID = 10;
	public float currentUpgradeValue = 1;
	public float nextUpgradeValue = 1;
}
public class UpTest : MonoBehaviour {
	public upSystem UpgradeSystem;
	void Start () {
	}


	void OnGUI(){
		if(UpgradeSystem.activeClass){
			GUILayout.Box("mainUpgradeID: " + UpgradeSystem.mainUpgradeID);
			GUILayout.Box("currentUpgradeValue: " + UpgradeSystem.currentUpgradeValue);
			GUILayout.Box("nextUpgradeValue2: " + UpgradeSystem.nextUpgradeValue);

			GUILayout.Box("needUpgradeOnGem: " + gameCenter.GetUpgradeLevel(UpgradeSystem.mainUpgradeID , UpgradeSystem.startingRateGem , UpgradeSystem.needUpgradeOnGem, UpgradeSystem.needUpgradeOnGemID));

			GUILayout.Box("Total Gems payable: " + GetTotalGemsInUpgrade(UpgradeSystem.mainUpgradeID , UpgradeSystem.startingRateGem , UpgradeSystem.needUpgradeOnGem, UpgradeSystem.needUpgradeOnGemID));
		}
	}
	public int GetGemsInUpgrades(int upID, float upRange, int startingRateGem, int upgradeRateGem){
		// tier is upID / upRange rounded, with a minimum of 1. Example: upID 10, upRange 1.05,
		// start 20, rate 10 gives tier 10 and a cost of 20 + 10 * 11 * 10 = 1120.
		int tier = Mathf.RoundToInt(Mathf.Max(1f, upID/upRange));
		return startingRateGem + (upgradeRateGem * (tier + 1) * upID);
	}

	public int GetTotalGemsInUpgrade(int upID, float upRange, int startingRateGem, int upgradeRateGem){
		int TotalBonusCoin = 0;
		// Sums the same per-level cost for levels 0 to upID - 1; level 0 costs only
		// startingRateGem.
		for (int i = 0; i < upID; i++) {
			
			int tier = Mathf.RoundToInt(Mathf.Max(1f, i/upRange));
			int cost = startingRateGem + (upgradeRateGem * (tier + 1) * i);
			TotalBonusCoin+=cost;
		}
		return TotalBonusCoin;
	}
}
