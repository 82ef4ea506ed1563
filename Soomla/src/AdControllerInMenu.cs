/*
 * Runs a cooldown for a 300-coin video reward and keeps its state in PlayerPrefs: "is_ready" is 1
 * while cooling down, and "lastM" holds the clock minute when the video started. WathchVideo
 * starts the cooldown and requests the ad. Start rebuilds the remaining minutes after a reload.
 * Update redraws the mm:ss label from the clock each frame until min drops below zero, and then
 * the "+300" label returns.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class AdControllerInMenu : MonoBehaviour {
	public static AdControllerInMenu Instanc;
	public float Minute;
	public Image CoinImage;
	[HideInInspector]
	public Text _Text;

	//security Varible	
	float min;
	float lastM;
	float LastS;
	float lastsecond;
	int is_ready;

	float timer = 59f;

	bool mincontroller = true;
	private TaplighManager _taplighManager;



	void Start () {
		_taplighManager = FindObjectOfType<TaplighManager> ();
		Instanc = this;
		
		if (PlayerPrefs.GetInt ("is_ready") == 1) {
		
			// Only the minute of the hour is stored, so a stored minute larger than the current
			// one means the hour rolled over; that case counts as finished.
			if (PlayerPrefs.GetFloat ("lastM") > System.DateTime.Now.Minute) {
				CoinImage.gameObject.SetActive(true);
				_Text.color = new Color (0, 1, 0, 1);
				_Text.text = "+" + 300;
				timer = 59;
				PlayerPrefs.SetInt ("is_ready", 0);
			} else if (System.DateTime.Now.Minute - PlayerPrefs.GetFloat ("lastM") >= Minute) {
				
				CoinImage.gameObject.SetActive(true);
				_Text.color = new Color (0, 1, 0, 1);
				_Text.text = "+" + 300;
				timer = 59;
				PlayerPrefs.SetInt ("is_ready", 0);
			} else if (System.DateTime.Now.Minute - PlayerPrefs.GetFloat ("lastM") < Minute) {
				// Example: Minute 5, stored minute 10, current minute 12 gives 5 - 2 - 1 = 2 whole
				// minutes left; Update then counts down the seconds.
				min = Minute - (System.DateTime.Now.Minute - PlayerPrefs.GetFloat ("lastM")) - 1;
				timer = System.DateTime.Now.Second;
				CoinImage.gameObject.SetActive(false);
				_Text.color = new Color (1, 1, 1, 1);
				_Text.text = "0" + min + ":" + timer;
				PlayerPrefs.SetInt ("is_ready", 1);
			}
		}
	}
	public void WathchVideo(){
		if (PlayerPrefs.GetInt ("is_ready") == 0) {
			
			timer = 59;
			min = Minute - 1;
			// When fewer than 20 seconds remain in the current clock minute, one extra minute is
			// added to the countdown.
			if (59 - System.DateTime.Now.Second < 20) {
				min++;
			}
			PlayerPrefs.SetFloat ("lastM", System.DateTime.Now.Minute);
			CoinImage.gameObject.SetActive(false);
			_Text.color = new Color (1, 1, 1, 1);
			_Text.text = "0" + min + ":" + timer;
			PlayerPrefs.SetInt("is_ready", 1);
			_taplighManager.LoadAd ("300");

		}
	}
	
	void Update () {
		if (PlayerPrefs.GetInt ("is_ready") == 1) {
			
			// Seconds come from the clock as 59 minus the current second. At zero, min drops by
			// one only once, because mincontroller blocks repeats in later frames of that same
			// second.
			if (59 - System.DateTime.Now.Second != 0) {
				mincontroller = true;
				timer = 59 - System.DateTime.Now.Second;
				if (timer >= 10) {
					if (min <= 9) {
						_Text.text = "0" + min + ":" + timer.ToString ("00");
					} else {
						_Text.text = min + ":" + timer.ToString ("00");
					}
				} else if (timer <= 9) {
					if (min <= 9) {
						_Text.text = "0" + min + ":0" + timer.ToString ("0");
					} else {
						_Text.text = min + ":0" + timer.ToString ("0");
					}
				}

			} else {

				if (min <= 9) {
					_Text.text = "0" + min + ":59";
				} else {
					_Text.text = min + ":59";
				}
				timer = 59;
				if (mincontroller) {
				
					min--;
					if (min < 0) {
	
						CoinImage.gameObject.SetActive(true);
						_Text.color = new Color (0, 1, 0, 1);
						_Text.text = "+" + 300;
						PlayerPrefs.SetInt ("is_ready", 0);
					}
					mincontroller = false;
				}
			}
		}
	}
	public void Restart(){//в начале или после просмотра видео
		if (CoinImage != null) {
			CoinImage.gameObject.SetActive(true);
		}
		_Text.color = new Color (0, 1, 0, 1);
		_Text.text = "+" + 300;
		PlayerPrefs.SetInt ("is_ready", 0);
	}


}
