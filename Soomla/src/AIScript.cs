/*
 * Drains this object's Image fill at a rate drawn on each reset, plus
 * GameManager.extraEnemyHealth/80, per OSTime second; each time it empties, it refills and calls
 * DamageFast with enyDamage. Nothing runs while pauseGameInHelper is zero or more or
 * dontShootByEnemies is set, and after a loss the bar resets every frame.
 */
using UnityEngine.UI;
using UnityEngine;

public class AIScript : MonoBehaviour {
	private float speed;
	static GameManager gMan;
	float lastTime;
	int enyDamage = 1;

	void Awake() {
		gMan = GameObject.FindWithTag ("MainCamera").transform.root.gameObject.GetComponent<GameManager> ();	
		lastTime = OSTime.time;	
	}

	void OnEnable()
	{
		OnReset ();
	}

	void OnReset()
	{
		gameObject.GetComponent<Image>().fillAmount = 1;
		speed = Random.Range(0.05f,0.11f);
		gMan.challangeEvents.withoutPlayerDamage = true;
	}

	void Update () {
		if (GameManager.pauseGameInHelper >= 0)
			return;
		if(GameManager.dontShootByEnemies)
			return;
		if (gMan.pauseAfterLost)
		{
			OnReset ();
		}
		else {
			if (gameCenter.pauseInSeconds <= 0) {
                    gameObject.GetComponent<Image>().fillAmount -= (speed + gMan.extraEnemyHealth/80f) * OSTime.deltaTime ;
					lastTime = OSTime.time;						
                   
            }
            else {
					// Counts OSTime seconds since the last draining frame and clears after 2.5,
					// which lets draining resume.
					gameCenter.pauseInSeconds = OSTime.time - lastTime;
					if (gameCenter.pauseInSeconds >= 2.5f)
					{
						gameCenter.pauseInSeconds = 0;
					}
			}                  

			if (gameObject.GetComponent<Image>().fillAmount <= 0)
            {   
				gameObject.GetComponent<Image>().fillAmount = 1;
                gMan.DamageFast(enyDamage);
            }
		}
	}
}
