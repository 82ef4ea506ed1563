/*
 * Switches the revive UI between two layouts each time the object is enabled, and asks the ad
 * manager for a video when the player picks revive.
 */
using UnityEngine;

public class AdControllerInGame : MonoBehaviour {
	public static AdControllerInGame Instanc;
	public GameObject RvivePanel1;
	public GameObject RevivePanel2_1;
	public GameObject RevivePanel2_2;
	public bool chekFirst = true;

	private TaplighManager instanc;
	
	

	void Awake() {
		

		Instanc = this;
		instanc = FindObjectOfType<TaplighManager> ();
	}
	void OnEnable(){
		// chekFirst true shows both second-stage panels and hides the first one.
		if (chekFirst) {
			RevivePanel2_1.SetActive (true);
			RevivePanel2_2.SetActive (true);
			RvivePanel1.SetActive (false);
		} 
		else 
		{
			RevivePanel2_1.SetActive (false);
			RevivePanel2_2.SetActive (false);
			RvivePanel1.SetActive (true);
		}
	}
	void Update () {


	}
	public void WantVideoToRevive(){
		instanc.LoadAd ("0");
	}


}
