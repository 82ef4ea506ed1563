/*
 * Runs one round of a sniper shooting game. Enemies spawn into a fixed ring of slots on a
 * shrinking timer, one is picked as the camera target, and each shot is judged by where a
 * ping-ponging scrollbar sits when the player fires. Shooting stages the coins and damage for that
 * shot and SetCoins applies them a moment later: it updates score, streak and challenge flags,
 * then either keeps the same target or asks AutoSelect for a new one. Misses and enemy fire go
 * through OnDamage, which can end the round; TryAgainUpdate then counts down a revive offer until
 * TryAgain restores play or the finish screen appears. Update drives the per-frame work, and
 * LeaderHelper runs a tutorial, keyed by the saved "leHelper" step, that pauses spawning until
 * step 10. Health and the headshot streak are stored as numbers wrapped in '#' characters and
 * unwrapped with int.Parse on every read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Keeps all round state in instance and static fields. Start must run first because it builds
/// enemyController, which the spawning, selection and shooting methods index by slot.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so after a scene reload it points at the newest instance.
    /// </summary>
    public static GameManager Instance;
    public Text highscore;
    public Text mainScore;
    public Text lastScore;
    public Text healthBar;
    public Scrollbar mainTarget;
    public Scrollbar mainTarget2;
    public GameObject mainTargetRoot;
    public Animator mainTargetAnimator;
    public GameObject shootingButton;
    public GameObject shootingButtonRoot;
    public Text mainCoinsEffect;
    /// <summary>
    /// Wrapped health value; getIntCode strips the '#' characters, so "#5#" reads as 5. Start and
    /// TryAgain copy maxHealth into it, and OnDamage writes "#0#" at death.
    /// </summary>
    public string currentHealth = "#5#";
    public string maxHealth = "#5#";
    /// <summary>
    /// Speed of the target bar. PingPong(time * targetSpeed, 1) sweeps from 0 to 1 in 1/targetSpeed
    /// seconds, so 0.5 gives a 2 s sweep. Start randomises it and every paying hit in SetCoins adds
    /// extraSpeed.
    /// </summary>
    public float targetSpeed = 2;
    public Scrollbar enemyHealthScroll;
    public Text doubleHighscore;
    public GameObject doubleHighscoreImage;
    public GameObject mainHealthEffect;
    public Image healthFild;

    public GameObject idleChr;
    public GameObject mCamera;
    public GameObject camScope;
    public GameObject mainEnemy;
    public GameObject crossDamage;

    public float enemyMaxHealth = 50;
    /// <summary>
    /// Fill per second of healthFild. At 0.1 the bar takes 10 seconds to fill and restore one
    /// health point.
    /// </summary>
    public float speedUpHealth = 0.1f;
    /// <summary>
    /// Added to targetSpeed on each paying hit. Start lowers it to 0.02 outside hardcore and during
    /// the tutorial.
    /// </summary>
    private float extraSpeed = 0.05f;
    public Image bloodLens;
    public GameObject[] randomSoldier;
    public GameObject[] soldierUI;
    public endG finishGame;
    public GameObject[] gameMenu;
    public GameObject[] damage;

    public Image sniperImage;
    public Text sniperName;
    public Sprite[] sniperSprite;

    public GameObject itemsRoot;
    public Image enemiesDieRevive;
    public Button enemiesDieButton;
    public Text enemiesDieNumber;
    public Image slowmotionRevive;
    public Button slowmotionButton;
    public Text slowmotionNumber;
    public GameObject slowmotionEffect;
    public Image headshotRevive;
    public Button headshotButton;
    public Text headshotNumber;
    public Image bulletproofRevive;
    public Button bulletproofButton;
    public Text bulletproofNumber;
    public sfxMan audioManager;

    public GameObject pauseMenuUI;
    public GameObject challangeMenu;
    private int waveNumber;
    private int waveNumberCov;
    public int maxWaveNumber = 10;
    public GameObject enemyWaveRoot;
    public Text enemyWaveNumber;

    /// <summary>
    /// Static, so it keeps its value across scene reloads until Start recomputes it. It picks the
    /// revive spawn-interval range in TryAgain.
    /// </summary>
    private static bool startHardcore = false;
    public static playerScores playerScoreList = new playerScores();
    private Vector3 eulerAngles;
    private float timerToSpwan;
    /// <summary>
    /// Seconds between spawns. Each spawn shortens it by 0.085, and it is clamped to 0.4–3.
    /// </summary>
    private float rnadomMaxTime = 3;
    /// <summary>
    /// Grows by 0.12 per spawn. CharacterReset uses it as a health multiplier only once it is above
    /// 1, and it also sets how much target-timer fill SetCoins removes and AddEnemyTimer adds.
    /// </summary>
    public float extraEnemyHealth = 0.0f;
    /// <summary>
    /// One slot per soldierUI entry. A slot's array index is also its enemyID, and the spawn loop
    /// walks the slots in order through soliderSpawn.
    /// </summary>
    private enemyOp[] enemyController;
    private bool cameraTargetBool;
    public GameObject cameraTargetTrans;
    /// <summary>
    /// Starts at -1 so the first spawn uses slot 0.
    /// </summary>
    private int soliderSpawn = -1;
    /// <summary>
    /// Stays -1 until the first SpawnEnemy; SpawnEnemy and SetCoins check it is at least 0 before
    /// they reset that slot.
    /// </summary>
    private int cameraTargetID = -1;
    /// <summary>
    /// One more than the number of paid revives this round; it drives the price in getCointRange.
    /// </summary>
    private int coinsUpgrade = 1;

    public bool pauseAfterLost = false;
    /// <summary>
    /// Round-robin index into randomSoldier, advanced once per spawn.
    /// </summary>
    private int rndS = -1;

    //leader help.
    public GameObject leaderHelpTrans;
    public GameObject[] dialogList;
    /// <summary>
    /// Tutorial pause flag. The spawn loop runs only while it is negative. NextDialog and
    /// PauseGameInHelperOn set it to the current step, and PauseGameInHelper clears it to -1.
    /// </summary>
    public static int pauseGameInHelper = -1;
    /// <summary>
    /// Tutorial step reached in this session; helpStepToStepStore is the saved step, and a saved
    /// value of 10 or more turns LeaderHelper off.
    /// </summary>
    private int helpStepToStep = 0;
    private int helpStepToStepStore = 1;

    /// <summary>
    /// Counts kills in tutorial steps 6 and 7 before their next dialog appears.
    /// </summary>
    private int damageCounter = 0;
    public GameObject enemySelectTimer;

    /// <summary>
    /// True while the challenge menu is open; it blocks spawning.
    /// </summary>
    private bool startCh = false;

    /// <summary>
    /// Time scales saved by pauseMenu when it opens and restored when it closes.
    /// </summary>
    private float lastTimeScale = 1.0f;
    private float lastTimeScale2 = 1.0f;

    /// <summary>
    /// Set when this round's score beats the stored best. TryAgainUpdate reads it for the highscore
    /// tutorial hint.
    /// </summary>
    private static bool highscoreNow = false;
    private bool startAnimationShooting = false;
    private bool currentHeadshot = false;
    private int autoEnemyID = 0;
    public static bool dontShootByEnemies = false;
    /// <summary>
    /// Set once the revive countdown runs out. It stops TryAgainUpdate and makes OnUIRender force
    /// overlay mode.
    /// </summary>
    private bool agnoreFinishUpdate = false;
    /// <summary>
    /// Cycles 1, 2, 1, 2 so kills alternate between the "die1" and "die2" animations.
    /// </summary>
    private int disID = 0;
    /// <summary>
    /// Result of the last EnemyDamage. SetCoins uses it to choose between auto-selecting a new
    /// target and keeping the current one.
    /// </summary>
    private bool enemyDie = false;
    /// <summary>
    /// True while the kill-all item recharges. It starts true, so the button first unlocks after
    /// the 3 s recharge, and while it is true headshots do not build a streak.
    /// </summary>
    public bool enemiesDieStart = true;
    /// <summary>
    /// currentCoinScore and currentDmg are staged by Shooting, DamageFast and OnUsingItems, and
    /// consumed by SetCoins. A value of zero or less means the player was hit.
    /// </summary>
    private int currentCoinScore = 0;
    private int currentDmg = 0;
    /// <summary>
    /// Kills made by the kill-all item. ShowHighscore adds them to challenge progress and then
    /// clears the count.
    /// </summary>
    private int enemiesDeathCounter = 0;
    public GameObject newChallangeMassage;
    /// <summary>
    /// Per-shot challenge flags. ShowHighscore compares them against each challenge and then
    /// replaces them with a fresh object.
    /// </summary>
    public gEvetnts challangeEvents = new gEvetnts();

    private string doubleScoreStr = "##";
    /// <summary>
    /// Headshot streak kept as "#n#". The setter wraps the value and the getter strips it and
    /// parses it, so doubleScore = 3 stores "#3#".
    /// </summary>
    private int doubleScore
    {
        get {return int.Parse(doubleScoreStr.Replace("#", string.Empty));}
        set {doubleScoreStr = "#" + value + "#";}
    }

    private int getIntCode(string str)
    {
        return int.Parse(str.Replace("#", string.Empty));
    }

    /// <summary>
    /// Random pitch from 0.85 to 1.3, multiplied by OSTime.timeScale so sounds drop during slow
    /// motion. A scale of 0.5 gives 0.425–0.65.
    /// </summary>
    public float getPitch { get { return Random.Range(0.85f, 1.3f) * OSTime.timeScale; }}

    /// <summary>
    /// Resets the per-round globals, picks the difficulty, builds the enemy slots, resumes the
    /// tutorial at its saved step, sets up the ad banner, and schedules the first wave check half a
    /// second later.
    /// </summary>
    void Start() 
    {
        gameCenter.InLevelCoin = 0;
        Instance = this;
        gameCenter.pauseInSeconds = 0;
        playerScoreList = new playerScores();
        // Time.timeScale is global in Unity and loading a scene does not reset it, so a round
        // reloaded from a paused state would otherwise stay frozen.
        OSTime.timeScale = 1f;
        Time.timeScale = 1f;
        timerToSpwan = OSTime.time;
        currentHealth = maxHealth;
        healthBar.text = getIntCode(currentHealth).ToString();
        CheckBlood();

        // A stored best above 700 selects the hardcore ranges: shorter spawn interval, faster bar
        // and more enemy health.
        if(gameCenter.bestHighscore > 700)
        {
            startHardcore = true;
        }
        else
        {
            startHardcore = false;
            extraSpeed = 0.02f;
        }

        if(startHardcore)
        {
            rnadomMaxTime = Random.Range(1.4f, 1.95f);
            targetSpeed = Random.Range(0.8f, 1.15f);
            extraEnemyHealth = Random.Range(0.25f, 0.75f);
        }
        else
        {
            rnadomMaxTime = Random.Range(1.7f, 2.2f);
            targetSpeed = Random.Range(0.45f, 0.6f);
            extraEnemyHealth = Random.Range(0.1f, 0.25f);
        }

        // A saved tutorial step of 9 or less, including a missing key (-1), overrides the tuning
        // with fixed, gentler values.
        if(PlayerPrefs.GetInt("leHelper", -1) <= 9)
        {
            targetSpeed = 0.7f;
            rnadomMaxTime = 2f;
            extraSpeed = 0.02f;
        }

        ShowHighscore();
        enemyController = new enemyOp[soldierUI.Length];

        // Every slot starts hidden and disabled. enemyTrans stays null until the spawn loop
        // assigns a soldier.
        for(int i = 0; i < enemyController.Length; i++)
        {
            CharacterReset(i, false);
            enemyController[i].enemyTrans = null;
        }

        // Id -1 matches no item, so the call only refreshes the four item counters.
        OnUsingItems(-1);

        int helpPlayerStep = PlayerPrefs.GetInt("leHelper", -1);

        // Treats a missing key (-1) as step 0.
        if(helpPlayerStep <= 0)
        {
            helpPlayerStep = 0;
        }
        helpStepToStepStore = helpPlayerStep;
        // Moves from step 0 to step 1, or returns at once if the saved step is 10 or more.
        LeaderHelper(true);
        // Starts the round's running score at zero; TryAgainUpdate sets it back to zero after
        // showing it.
        gameCenter.SetHighscoreDic("CurrentHighscore", "0");

        if(sniperImage != null)
        {
            // sniperSelect values 0 and 1 both map to sprite index 0.
            sniperImage.sprite = sniperSprite[(Mathf.Max(0, gameCenter.guns.sniperSelect - 1))];
            sniperName.text = sniperImage.sprite.name;
        }

        GameObject adad = GameObject.Find("AdadPrefab");

        if(adad != null)
        {
            // The banner is turned on only from saved tutorial step 9 onward; before that it is
            // turned off.
            if(helpPlayerStep >= 9)
            {
                adad.GetComponent<AdadPlugin>().BannerViewActive(true);

                if(AdadPlugin.adadBannerView)
                {
                    if(AdadPlugin.canShowBanner == false)
                    {
                        AdadPlugin.adadBannerView.PrepareInterstitial();
                    }
                    AdadPlugin.adadBannerView.SetupFullscreenBanner();
                }
            }
            else
            {
                adad.GetComponent<AdadPlugin>().BannerViewActive(false);
            }
        }

        highscoreNow = false;
        // Setting the counter to the maximum makes the first enemyWaveStart call roll over at once
        // and show wave 1.
        waveNumberCov = maxWaveNumber;

        if(helpStepToStepStore >= 10)
        {
            StartChallanges();
        }

        Invoke("enemyWaveStart", 0.5f);
    }

    /// <summary>
    /// Counts auto-selections; AutoSelect schedules a call each time it runs. When the counter
    /// reaches maxWaveNumber it shows the next wave number and makes the following wave 3 calls
    /// longer. With the default of 10, wave 1 shows at start, wave 2 after 13 more calls and wave 3
    /// after 16. Nothing happens until the tutorial is finished.
    /// </summary>
    private void enemyWaveStart()
    {
        if(helpStepToStepStore < 10)
        {
            return;
        }

        waveNumberCov++;

        if(waveNumberCov >= maxWaveNumber)
        {
            waveNumber++;
            waveNumberCov = 0;
            maxWaveNumber += 3;
            enemyWaveRoot.SetActive(true);
            enemyWaveNumber.text = waveNumber.ToString();
        }
    }

    /// <summary>
    /// Per-frame body of the round, called from Update. While the player is down it runs only the
    /// revive countdown. Otherwise it regenerates health, spawns on the timer and turns toward the
    /// target.
    /// </summary>
    public void UpdateShowSoldier()
    {
        if(pauseAfterLost)
        {
            TryAgainUpdate();
        }
        else
        {
            // Regeneration runs only below full health. healthFild is a progress bar toward the
            // next point, not the health total.
            if(getIntCode(currentHealth) < getIntCode(maxHealth))
            {
                healthFild.fillAmount += speedUpHealth * Time.deltaTime;

                if(healthFild.fillAmount >= 1f)
                {
                    // Wraps the bar and adds one point, capped at maxHealth. Each point restored
                    // also hides the first active damage overlay in array order.
                    healthFild.fillAmount = 0f;
                    int healthEffect = getIntCode(currentHealth);
                    healthEffect++;
                    currentHealth = "#" + healthEffect + "#";

                    if(healthEffect >= getIntCode(maxHealth))
                    {
                        currentHealth = maxHealth;
                    }

                    healthBar.text = getIntCode(currentHealth).ToString();
                    CheckBlood();

                    foreach(GameObject dg in damage)
                    {
                        if(dg != null && dg.activeSelf)
                        {
                            dg.SetActive(false);
                            break;
                        }
                    }
                }
            }

            // Spawns once the interval has passed on the OSTime clock, no tutorial pause is set,
            // and the challenge menu is closed.
            if(OSTime.time - timerToSpwan >= rnadomMaxTime && pauseGameInHelper < 0 && startCh == false)
            {
                timerToSpwan = OSTime.time;
                //Random soldier. 
                rndS += 1;

                if(rndS > randomSoldier.Length - 1)
                {
                    rndS = 0;
                }

                //Select ID and show.
                soliderSpawn += 1;

                // The next slot is reset and reused even if it still shows an enemy. With four
                // slots the order is 0, 1, 2, 3, 0.
                if(soliderSpawn > (enemyController.Length - 1))
                {
                    soliderSpawn = 0;
                }

                CharacterReset(soliderSpawn, true);
                enemyController[soliderSpawn].enemyTrans = randomSoldier[rndS];

                // Starting from 2.0 s, eight spawns bring the interval down to 1.32 s.
                rnadomMaxTime -= 0.085f;

                if(rnadomMaxTime <= 2.75f)
                {
                    startHardcore = true;
                }

                rnadomMaxTime = Mathf.Clamp(rnadomMaxTime, 0.4f, 3f);
                // After 7 spawns from 0.25, the multiplier is 1.09, so an enemy with a base of 50
                // spawns with 54.5 health.
                extraEnemyHealth += 0.12f;
                
                //Auto select. 
                if(cameraTargetBool == false)
                {
                    // Picks a target only when none is engaged; SpawnEnemy sets the flag and
                    // TryAgain clears it.
                    Invoke("AutoSelect", 0.5f);
                }
            }

            // Runs even on frames without a spawn, so the view keeps turning toward the current
            // target.
            UpdateAngleCharacter();
        }
    }

    /// <summary>
    /// Tutorial state machine. Each call hides the leader panel and shoot button, advances the step
    /// when nextHelp is true, shows that step's dialog through NextDialog (which also pauses
    /// spawning), and then applies the step's setup. SetCoins calls it after a kill: with true at
    /// step 4, and with false at steps 6 and 7, so those steps repeat until enough kills are
    /// counted.
    /// </summary>
    public void LeaderHelper(bool nextHelp)
    {
        if(helpStepToStepStore >= 10)
        {
            return;
        }

        leaderHelpTrans.SetActive(false);
        // The button stays hidden until the step's case turns it back on.
        ShootingButtonFalse();

        if(nextHelp)
        {
            helpStepToStep += 1;
        }
        
        NextDialog(helpStepToStep);

        // Only steps 5 and above are saved, so a restart during steps 1–4 begins the tutorial
        // again.
        if(helpStepToStep > 4)
        {
            PlayerPrefs.SetInt("leHelper", helpStepToStep);
        }

        switch(helpStepToStep)
        {
            case 1:
                itemsRoot.SetActive(false);
                Invoke("StartShowDialog", 2f);
            break;

            // Clears the pause so an enemy can spawn, shows the dialog after 1 s and pauses again
            // at 2 s.
            case 2:
                itemsRoot.SetActive(false);
                PauseGameInHelper();
                Invoke("StartShowDialog", 1f);
                Invoke("PauseGameInHelperOn", 2f);   
            break;

            case 3:
                itemsRoot.SetActive(false);
                PauseGameInHelper();
                StartShowDialog();
                PauseGameInHelperOn();
                ShootingButtonTrue();
            break;

            // Lets play run with the shoot button shown; a kill at this step makes SetCoins
            // advance to step 5.
            case 4:
                itemsRoot.SetActive(false);
                PauseGameInHelper();
                ShootingButtonTrue();
            break;

            case 5:
                itemsRoot.SetActive(false);
                PauseGameInHelper();
                Invoke("StartShowDialog", 0.75f);
                Invoke("PauseGameInHelperOn", 0.75f);
                mainTargetRoot.SetActive(false);
            break;

            // Counts kills at this step. On the fourth call the dialog appears and the target bar
            // hides; until then play continues.
            case 6:
                mainTargetRoot.SetActive(true);
                damageCounter += 1;

                if(damageCounter > 3)
                {
                    Invoke("StartShowDialog", 0.75f);
                    Invoke("PauseGameInHelperOn", 0.75f);
                    damageCounter = 0;
                    mainTargetRoot.SetActive(false);
                }
                else
                {
                    ShootingButtonTrue();
                    PauseGameInHelper();
                }
            break;

            // Same as step 6, but the dialog appears on the fifth kill and the items bar is shown
            // with it.
            case 7:
                mainTargetRoot.SetActive(true);
                damageCounter += 1;

                if(damageCounter > 4)
                {
                    Invoke("StartShowDialog", 0.75f);
                    Invoke("PauseGameInHelperOn", 0.75f);
                    damageCounter = 0;
                    mainTargetRoot.SetActive(false);
                    itemsRoot.SetActive(true);
                }
                else
                {
                    ShootingButtonTrue();
                    PauseGameInHelper();
                }
            break;

            case 8:
                itemsRoot.SetActive(true);
                mainTargetRoot.SetActive(false);
                PauseGameInHelper();
                StartShowDialog();
                PauseGameInHelperOn();
            break;

            case 9:
                itemsRoot.SetActive(true);
                mainTargetRoot.SetActive(false);
                PauseGameInHelper();
                StartShowDialog();
                PauseGameInHelperOn();
            break;

            // Final step: all UI is shown and spawning resumes. The step was already saved above,
            // so the next Start skips the tutorial.
            case 10:
                itemsRoot.SetActive(true);
                mainTargetRoot.SetActive(true);
                PauseGameInHelper();
                ShootingButtonTrue();
            break;
        }
    }

    /// <summary>
    /// Dialogs are numbered from 1 by step: step n shows dialogList[n-1] and hides dialogList[n-2].
    /// For example, step 3 hides index 1 and shows index 2. A step beyond the list only sets the
    /// pause flag.
    /// </summary>
    private void NextDialog(int id)
    {
        pauseGameInHelper = id; 

        if(id - 2 >= 0 && dialogList[id - 2] != null)
        {
            dialogList[id - 2].SetActive(false);
        }

        if(id - 1 > (dialogList.Length - 1))
        {
            return;
        }

        if(dialogList[id - 1] != null)
        {
            dialogList[id - 1].SetActive(true);
        }
    }

    /// <summary>
    /// Called directly or on a delay by the step cases. If the saved step is ahead of this
    /// session's step, it skips the dialog and advances at once. Returning players therefore run
    /// quickly through steps they have seen, up to where they stopped.
    /// </summary>
    private void StartShowDialog()
    {
        if(helpStepToStep < helpStepToStepStore)
        {
            LeaderHelper(true);
            return;
        }
        leaderHelpTrans.SetActive(true);
    }

    /// <summary>
    /// Clears the tutorial pause by setting -1, which lets the spawn loop run.
    /// </summary>
    private void PauseGameInHelper()
    {
        pauseGameInHelper = -1;
    }

    /// <summary>
    /// Sets the tutorial pause to the current step, which blocks spawning.
    /// </summary>
    private void PauseGameInHelperOn()
    {
        pauseGameInHelper = helpStepToStep;
    }

    private void ShootingButtonFalse()
    {
        shootingButtonRoot.SetActive(false);
    }

    private void ShootingButtonTrue()
    {
        shootingButtonRoot.SetActive(true);
    }

    /// <summary>
    /// Binds slot id to its soldierUI entry, refills its health, and shows or hides the UI and
    /// enables the slot according to act. enemyMaxHealth 50 with a multiplier of 1.3 gives 65
    /// health; any multiplier below 1 gives 50. enemyTrans is left for callers to set.
    /// </summary>
    private void CharacterReset(int id, bool act)
    {
        enemyController[id].enemyID = id;
        enemyController[id].ui = soldierUI[id];
        enemyController[id].ui.SetActive(act);
        enemyController[id].health = enemyMaxHealth * Mathf.Max(1, extraEnemyHealth);
        enemyController[id].enabled = act;
    }

    /// <summary>
    /// Aims 0.65 units above the target's origin and eases toward it. The factor 7 * deltaTime
    /// closes about 12% of the angle per frame at 60 fps.
    /// </summary>
    private void UpdateAngleCharacter()
    {
        if(cameraTargetTrans != null)
        {
            Vector3 targetPosition = (cameraTargetTrans.transform.position + new Vector3(0, 0.65f, 0)) - transform.position;
            Quaternion rotationToTarget = Quaternion.LookRotation(targetPosition); 
            transform.rotation = Quaternion.Lerp(transform.rotation , rotationToTarget, 7f * Time.deltaTime); 
        }
    }

    /// <summary>
    /// Returns the index of the smallest entry that is not above maxValue. maxValue tightens to
    /// each accepted entry and the test is &lt;=, so ties go to the later index. For [4, 2, 7, 2]
    /// with a maximum of 5, it accepts 4 at index 0 and 2 at index 1, skips 7, then accepts 2 at
    /// index 3, giving id 3. It returns id -1 when every entry is above maxValue, and value is
    /// always false.
    /// </summary>
    public static valueSo GetNewSoldier(int[] valueArray, int maxValue)
    {
        valueSo returner = new valueSo(); 
        int currentID = -1;

        for(int i = 0; i < valueArray.Length; i++)
        {
            if(valueArray[i] <= maxValue)
            {
                maxValue = valueArray[i];
                currentID = i;
            }
        }
        returner.id = currentID;
        returner.value = false;

        return returner;
    }

    /// <summary>
    /// Makes slot id the camera target. If the last shot killed the previous target, that slot is
    /// reset first and autoEnemyID moves on. The target bar appears 0.75 s later after a kill, and
    /// after 0.01 s otherwise.
    /// </summary>
    public void SpawnEnemy(int id)
    {
        if(enemyDie == true)
        {
            if(cameraTargetID >= 0)
            {
                CharacterReset(cameraTargetID, false);
                autoEnemyID += 1;

                if(autoEnemyID > randomSoldier.Length - 1)
                {
                    // The integer Random.Range excludes its upper bound. With 4 soldiers it
                    // returns -10..2, 13 values in all, and 11 of them clamp to 0, so index 0
                    // comes up 11 times in 13.
                    autoEnemyID = Mathf.Max(0, Random.Range(-10, randomSoldier.Length - 1));
                }
            }
        }

        enemyController[id].enemyTrans.SetActive(true);
        enemyController[id].enabled = true;
        cameraTargetTrans = enemyController[id].enemyTrans;
        EnemyFixed();
        cameraTargetID = id;
        cameraTargetBool = true;

        if(enemyDie)
        {
            Invoke("StartTarget", 0.75f);
        }
        else
        {
            Invoke("StartTarget", 0.01f);
        }        
    }

    /// <summary>
    /// Turning mainEnemy off and on restarts its components and child effects. It is placed 1 unit
    /// below the target's transform, turned to face the camera, and sent to idle 0.15 s later.
    /// </summary>
    private void EnemyFixed()
    {
        mainEnemy.SetActive(false);
        mainEnemy.SetActive(true);

        if(enemyDie)
        {
            mainEnemy.GetComponent<EnemyCon>().bloodEnemy.SetActive(false);
        }

        mainEnemy.transform.position = (cameraTargetTrans.transform.position - new Vector3(0, 1, 0));
        mainEnemy.transform.LookAt(mCamera.transform.position);

        Invoke("IdleAnim", 0.15f);
    }

    private void IdleAnim()
    {
        mainEnemy.GetComponent<EnemyCon>().mainEnemy.GetComponent<Animator>().CrossFade("idle", 0.15f, 0, 0f);
        
        if(enemyDie)
        {
            // After a kill, 501 of the 1000 possible values hide the head, an even split between
            // the two poses.
            int bodyOrHead = UnityEngine.Random.Range(0, 1000);

            if(bodyOrHead <= 500)
            {
                mainEnemy.GetComponent<EnemyCon>().headEnemy.SetActive(false);
            }
            else
            {
                mainEnemy.GetComponent<EnemyCon>().headEnemy.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Re-enables shooting for the current target. The slot's remaining timer fill is handed to the
    /// shared enemySelectTimer, and then the slot's own icon is reset and hidden. SetCoins copies
    /// the timer back into the slot after a hit that does not kill.
    /// </summary>
    private void StartTarget()
    {
        dontShootByEnemies = false;

        mainTarget.gameObject.SetActive(true);
        shootingButton.SetActive(true);
        
        enemySelectTimer.SetActive(true);
        enemySelectTimer.GetComponent<Image>().fillAmount = enemyController[cameraTargetID].ui.GetComponent<Image>().fillAmount;

        enemyController[cameraTargetID].ui.GetComponent<Image>().fillAmount = 1;
        enemyController[cameraTargetID].ui.SetActive(false);
    }

    /// <summary>
    /// Id 0 selects camera-space rendering and id 1 selects overlay. Once the revive countdown has
    /// run out, every call forces overlay and resets OSTime to normal speed.
    /// </summary>
    public void OnUIRender(int id)
    {
        GameObject canvas = GameObject.Find("Canvas");

        if(agnoreFinishUpdate)
        {
            id = 1;
            OSTime.timeScale = 1f;
        }

        if(canvas != null)
        {
            if(id == 0)
            {
                canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            }

            if(id == 1)
            {
                canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
            }
        }
    }

    /// <summary>
    /// While the challenge menu is open, startCh blocks the spawn loop; ContinueChallanges closes
    /// the menu and lets it run again.
    /// </summary>
    public void StartChallanges()
    {
        challangeMenu.SetActive(true);
        startCh = true;
    }

    public void ContinueChallanges()
    {
        challangeMenu.SetActive(false);
        startCh = false;
    }

    /// <summary>
    /// While the player is down, an open shop freezes OSTime and holds the revive bar full. While
    /// the player is alive, each frame polls the pause key. A frozen OSTime returns early and skips
    /// the rest, including OSTime.UpdateTime.
    /// </summary>
    void Update () 
    {
        if(pauseAfterLost)
        {
            if(gameCenter.shopMenu != null && agnoreFinishUpdate == false)
            {
                if(gameCenter.shopMenu.activeSelf)
                {
                    if(gameMenu.Length > 0)
                    {
                        gameMenu[2].GetComponent<Image>().fillAmount = 1;
                    }
                    OSTime.timeScale = 0;
                }
                else
                {
                    OSTime.timeScale = 1;
                }
            }
        }
        else
        {
            pauseMenu(false);
        }

        if(OSTime.timeScale <= 0)
        {
            return;
        }

        // Uses OSTime, so slow motion also slows the bar.
        mainTarget.value = Mathf.PingPong(OSTime.time * targetSpeed, 1f);

        // While the headshot item is active, the bar is pinned at 0.79, inside the headshot band
        // from 0.74 to 0.88.
        if(headshotButton.interactable == false)
        {
            mainTarget.value = 0.79f;
        }

        // Small idle sway of the rifle view: about ±0.1 on x and ±0.067 on y, eased in at a factor
        // of deltaTime.
        eulerAngles.x = Mathf.LerpAngle(eulerAngles.x, Mathf.Sin(OSTime.time * 1.35f) / 10, 1 * Time.deltaTime); 
        eulerAngles.y = Mathf.LerpAngle(eulerAngles.y, Mathf.Cos(OSTime.time * 2.15f) / 15, 1 * Time.deltaTime); 

        idleChr.transform.eulerAngles = transform.eulerAngles + eulerAngles;
        UpdateShowSoldier();
        OnUsingItemsUpdate();

        OSTime.UpdateTime();
    }

    /// <summary>
    /// Toggles on the Escape key or when continueMu is true. Opening saves both clocks and freezes
    /// them; closing restores the saved values, so pausing during slow motion resumes in slow
    /// motion.
    /// </summary>
    public void pauseMenu(bool continueMu)
    {
        if(Input.GetKeyDown(KeyCode.Escape) || continueMu)
        {
            pauseMenuUI.SetActive(!pauseMenuUI.activeSelf);

            if(pauseMenuUI.activeSelf)
            {
                lastTimeScale = OSTime.timeScale;
                lastTimeScale2 = Time.timeScale;

                OSTime.timeScale = 0;
                Time.timeScale = 0;
            }
            else
            {
                OSTime.timeScale = lastTimeScale;
                Time.timeScale = lastTimeScale2;
            }
        }
    }
  
    /// <summary>
    /// Plays the shot and judges it. The bar value picks a tier: above 0.15 and below 0.45 is tier
    /// 1, 0.45 up to 0.74 is tier 2, and 0.74 up to 0.88 is tier 3 and a headshot. SetCoins applies
    /// the result 0.1 s later. With shootOnly true, used by the kill-all item, the staged coins are
    /// kept and the streak is cleared.
    /// </summary>
    public void Shooting(bool shootOnly)
    {
        challangeEvents.withoutPlayerDamage = true;
        mCamera.GetComponent<Animator>().enabled = true;
        mCamera.GetComponent<Animator>().Play(0);

        camScope.GetComponent<Animator>().enabled = true;
        camScope.GetComponent<Animator>().Play(0);

        audioManager.playerAudioSource.clip = audioManager.sinperGuns_AM50[Random.Range(0, 
            audioManager.sinperGuns_AM50.Length)];
        audioManager.playerAudioSource.pitch = getPitch;
        audioManager.playerAudioSource.Play();

        // Cancelling first means only the latest shot's SetCoins runs if two shots land within 0.1
        // s.
        if(shootOnly == false)
        {
            CancelInvoke("SetCoins");
            currentHeadshot = false;

            if(mainTarget.value > 0.15f
                && mainTarget.value < 0.45f)
            {
                currentCoinScore = gameCenter.guns.GetSniperCoins(1);
                currentDmg = gameCenter.guns.GetSniperDamage(1);
                Invoke("SetCoins", 0.1f);
            }

            if(mainTarget.value >= 0.45f
                && mainTarget.value < 0.74f)
            {
                currentCoinScore = gameCenter.guns.GetSniperCoins(2);
                currentDmg = gameCenter.guns.GetSniperDamage(2);
                Invoke("SetCoins", 0.1f);
            }

            if(mainTarget.value >= 0.74f
                && mainTarget.value < 0.88f)
            {
                currentCoinScore = gameCenter.guns.GetSniperCoins(3);
                currentDmg = gameCenter.guns.GetSniperDamage(3);
                currentHeadshot = true;
                Invoke("SetCoins", 0.1f);
            }
        }
        else
        {
            doubleScore = 0;
            doubleHighscore.gameObject.SetActive(false);
            Invoke("SetCoins", 0.1f);
        }

        // mainTarget2 shows a frozen copy of the bar where the shot was taken, while the live bar
        // hides until StartTarget.
        mainTarget2.gameObject.SetActive(true);
        mainTarget2.value = mainTarget.value;
        mainTargetAnimator.CrossFade("shootingByTarget", 0.1f, 0, 0f);
        shootingButton.SetActive(false);
        mainTarget.gameObject.SetActive(false);

        if(shootOnly == false)
        {
            // A value at or below 0.15, or at or above 0.88, is a miss. It stages -1 coins and
            // applies 1 point of damage at once.
            if(mainTarget.value <= 0.15f || mainTarget.value >= 0.88f)
            {
                currentCoinScore = -1;
                currentDmg = 0;
                Invoke("SetCoins", 0.1f);
                OnDamage(Mathf.Abs(currentCoinScore));
            }
        }
    }

    /// <summary>
    /// Picks the next target. It passes over the enabled slots twice, first for a timer fill of 0.5
    /// or less and then 0.75 or less, and takes the first match. For example, with fills [0.9, 0.6]
    /// the first pass finds nothing and the second takes slot 1. If neither pass matches, the last
    /// enabled slot other than the current target is used; if there is none, it tries again in 0.5
    /// s.
    /// </summary>
    private void AutoSelect()
    {
        Invoke("enemyWaveStart", 0.1f);

        // Stays true until StartTarget clears it, so there is a quiet gap while the new target is
        // being brought in.
        dontShootByEnemies = true;
        bool autoEnemy = false;
        float autoId = 0.25f;
        int doubleChackEnemy = -1;

        for(int i = 0; i < 2; i++)
        {
            autoId += 0.25f;

            if(autoEnemy)
            {
                break;
            }

            for(int a = 0; a < enemyController.Length; a++)
            {
                if(enemyController[a].enabled)
                {
                    if(enemyController[a].ui.GetComponent<Image>().fillAmount <= autoId)
                    {
                        NewEnemy(a);
                        autoEnemy = true;
                        break;
                    }
                    else
                    {
                        if(cameraTargetID != a)
                        {
                            doubleChackEnemy = a;
                        }
                    }
                }
            }
        }

        if(autoEnemy)
        {
            return;
        }

        Debug.Log(doubleChackEnemy);

        if(doubleChackEnemy >= 0)
        {
           NewEnemy(doubleChackEnemy);
        }
        else
        {
            Invoke("AutoSelect", 0.5f);
        }
    }

    /// <summary>
    /// The start-with-gun sound plays even when id is negative and no enemy is spawned.
    /// </summary>
    private void NewEnemy(int id)
    {
        if(id >= 0)
        {
            SpawnEnemy(id);
        }

        audioManager.player2AudioSource.clip = audioManager.startWithGun[Random.Range(0, 
            audioManager.startWithGun.Length)];
        audioManager.player2AudioSource.pitch = getPitch;
        audioManager.player2AudioSource.Play();
    }

    public void ItemsSound(int id, float pitch)
    {
        audioManager.itemsAudioSource.clip = audioManager.itemsAudio[id];
        audioManager.itemsAudioSource.pitch = pitch;
        audioManager.itemsAudioSource.Play();
    }

    private void AutoSelectID(int id)
    {
        NewEnemy(id);
    }

    /// <summary>
    /// Revives the player. Without a video the current price is charged, and coinsUpgrade goes up
    /// so the next revive costs more; a video revive is free. Health, overlays and the spawn timer
    /// are reset, and auto-selection resumes after 0.5 s.
    /// </summary>
    public void TryAgain(bool is_see_video = false)
    {
        if (is_see_video)
        {
            AdControllerInGame.Instanc.chekFirst = false;
            OSTime.timeScale = 1f;
        }
        agnoreFinishUpdate = false;
        dontShootByEnemies = false;
        OSTime.timeScale = 1f;
        // Cancels every pending Invoke on this component, including tutorial dialogs and delayed
        // SetCoins calls, even when the revive is then refused.
        CancelInvoke();
        mainCoinsEffect.gameObject.SetActive(false);

        // If the player cannot afford a paid revive, the shop opens and the player stays dead.
        if(is_see_video == false && gameCenter.totalCoins < getCointRange)
        {
            if(gameCenter.shopMenu != null)
            {
                gameCenter.shopMenu.SetActive(true);
            }
            return;
        }

        // With a coinsUpgrade of 1 the price is 80 coins, and after it the next price is 200.
        if(is_see_video == false)
        {
            gameCenter.totalCoins -= getCointRange;
            coinsUpgrade += 1;
        }

        pauseAfterLost = false;

        cameraTargetBool = false;
        timerToSpwan = OSTime.time;

        gameMenu[0].SetActive(false);
        gameMenu[1].SetActive(false);
        gameMenu[3].SetActive(false);
        gameMenu[2].GetComponent<Image>().fillAmount = 1;
        currentHealth = maxHealth;
        healthFild.fillAmount = 0f;
        healthBar.text = getIntCode(currentHealth).ToString();
        CheckBlood();

        // Uses the hardcore flag as it stands now, which the spawn loop may have turned on during
        // the round.
        if(startHardcore)
        {
            rnadomMaxTime = Random.Range(1.2f, 1.9f);
        }
        else
        {
            rnadomMaxTime = Random.Range(1.5f, 2.25f);
        }

        foreach(GameObject g in damage)
        {
            if(g != null)
            {
                g.SetActive(false);
            }
        }

        Invoke("AutoSelect", 0.5f);
        ShowHighscore();
        slowmotionEffect.SetActive(false);
        slowmotionEffect.SetActive(true);

        ItemsSound(0, 1f);
    }

    /// <summary>
    /// Freezes OSTime and leaves the down state, so TryAgainUpdate stops while the video plays.
    /// TryAgain(true) later sets the speed back to normal.
    /// </summary>
    public void WantVideoInRevive()
    {
        OSTime.timeScale = 0;
        pauseAfterLost = false;
    }

    /// <summary>
    /// Empties the countdown, so the next TryAgainUpdate frame goes straight to the finish screen.
    /// </summary>
    public void QuitRevive()
    {
        gameMenu[2].GetComponent<Image>().fillAmount = 0;
    }

    /// <summary>
    /// Per-frame revive countdown while the player is down. The bar drains at 0.25 per OSTime
    /// second, so a full bar lasts 4 seconds. When it runs out, the finish screen, highscore update
    /// and one-time hints run once, guarded by agnoreFinishUpdate.
    /// </summary>
    private void TryAgainUpdate()
    {
        if(agnoreFinishUpdate)
        {
            return;
        }

        gameMenu[0].SetActive(true);
        healthFild.fillAmount = 0f;
        mainTarget.gameObject.SetActive(false);
        shootingButton.SetActive(false);
        mainTarget2.gameObject.SetActive(false);
        // Runs every frame while the player is down, so no delayed spawn, selection or SetCoins
        // fires during the countdown.
        CancelInvoke();

        // Two labels show the current revive price.
        gameMenu[4].GetComponent<Text>().text = getCointRange.ToString();
        gameMenu[9].GetComponent<Text>().text = getCointRange.ToString();

        gameMenu[2].GetComponent<Image>().fillAmount -= (0.25f * OSTime.deltaTime);

        if(gameMenu[2].GetComponent<Image>().fillAmount <= 0)
        {
            gameMenu[1].SetActive(false);
            gameMenu[3].SetActive(true);

            agnoreFinishUpdate = true;
            gameMenu[2].GetComponent<Image>().fillAmount = 0;

            OnUIRender(1);

            // "leHelper2" advances across rounds. Missing shows hint 5 and saves 1; 1 shows hint 7
            // and saves 4; each round from 2 to 4 adds one. A saved 5 waits for a highscore round,
            // which shows hint 8 unless "leHelper3" is set, and saves 6.
            int helpStep2 = PlayerPrefs.GetInt("leHelper2", -1);

            if(ChallangeScript.collectChallange == true)
            {
                challangeMenu.SetActive(true);
            }

            if(helpStep2 < 0)
            {
                gameMenu[5].SetActive(true);
                PlayerPrefs.SetInt("leHelper2", 1);
            }

            if(helpStep2 == 1)
            {
                gameMenu[7].SetActive(true);
                PlayerPrefs.SetInt("leHelper2", helpStep2 + 3);
            }

            // The round's score becomes the new best only if it is strictly higher.
            int currentHighscore1 = gameCenter.GetHighscoreDicInt("CurrentHighscore");
            int currentHighscore2 = gameCenter.bestHighscore;

            if(currentHighscore1 > currentHighscore2)
            {
                gameCenter.bestHighscore = currentHighscore1;
                highscoreNow = true;
            }

            currentHighscore2 = gameCenter.bestHighscore;
            finishGame.newScore.text = currentHighscore1.ToString();
            finishGame.bestScore.text = currentHighscore2.ToString();

            finishGame.totalKilled.text = playerScoreList.totalKilledNumber.ToString();
            finishGame.totalHeadshot.text = playerScoreList.headshotNumber.ToString();

            // Cleared after the finish screen has copied it.
            gameCenter.SetHighscoreDic("CurrentHighscore", "0");

            // A highscore in a round that starts at 2–4 jumps straight to step 5, so the block
            // below also runs in that same round.
            if(helpStep2 >= 2 && helpStep2 <= 4)
            {
                PlayerPrefs.SetInt("leHelper2", helpStep2 + 1);

                if(highscoreNow)
                {
                    if(helpStep2 >= 2)
                    {
                        helpStep2 = 5;
                    }
                }
            }

            if(helpStep2 == 5 && highscoreNow)
            {
                if(PlayerPrefs.GetInt("leHelper3", 0) == 0)
                {
                    gameMenu[8].SetActive(true);
                }

                PlayerPrefs.SetInt("leHelper2", helpStep2 + 1);
            }

            int helpStep = PlayerPrefs.GetInt("leHelper", -1);

            // The fullscreen banner is set up only after tutorial step 8.
            if(AdadPlugin.adadBannerView != null && helpStep > 8)
            {
                AdadPlugin.adadBannerView.SetupFullscreenBanner();
            }
        }
        else
        {
            gameMenu[1].SetActive(true);
            gameMenu[3].SetActive(false);
        }
    }

    /// <summary>
    /// Revive price from coinsUpgrade u: (u/30) * 1000 * ((u+1)/1.1) + 20, rounded down to tens
    /// below 1000 and to hundreds from 1000 up. u = 1 gives 80.6, which becomes 80; u = 2 gives
    /// 201.8, which becomes 200; u = 6 gives 1292.7, which becomes 1200.
    /// </summary>
    private int getCointRange
    {
        get
        {
            int coins = 0;
            float coinsF = ((coinsUpgrade / 30f) * 1000 * ((coinsUpgrade + 1) / 1.1f)) + 20f;

            int roundTo = 10;

            // Counts the digits of the whole-number part to choose the rounding step.
            if(((int)coinsF).ToString().Length < 4)
            {
                roundTo = 10;
            }
            else
            {
                roundTo = 100;
            }
            
            coins = (int)(coinsF / roundTo) * roundTo;
            return coins;
        }
    }

    /// <summary>
    /// Applies enemy fire of dmg points at once, with no 0.1 s delay, and shows -dmg as the coin
    /// change.
    /// </summary>
    public void DamageFast(int dmg)
    {
        currentCoinScore = -dmg;
        currentDmg = 0;
        SetCoins();
        OnDamage(dmg);
    }

    /// <summary>
    /// Applies a staged shot. A paying hit damages the target, counts a kill, builds or breaks the
    /// headshot streak, credits coins and score and speeds up the bar. Zero or negative coins mean
    /// the player was hit. Afterwards the target is cleared and a new one chosen on a kill, or the
    /// same target returns with less time.
    /// </summary>
    private void SetCoins()
    {
        int coins = currentCoinScore;
        int endEnemy = currentDmg;

        // The streak survives only if its label is still showing.
        if(doubleHighscore.gameObject.activeSelf == false)
        {
            doubleScore = 0;
        }

        doubleHighscore.gameObject.SetActive(false);
        // The flags start true and are cleared below on a non-lethal hit or a miss; ShowHighscore
        // reads them once.
        challangeEvents.withoutWrongInShooting = true;

        if(gameCenter.guns.sniperSelect <= 1)
        {
            challangeEvents.SVDGunSelection = true;
        }

        if(gameCenter.guns.sniperSelect == 2)
        {
            challangeEvents.scoutRifleGunSelection = true;
        }

        if(gameCenter.guns.sniperSelect == 3)
        {
            challangeEvents.QBU88GunSelection = true;
        }

        if(gameCenter.guns.sniperSelect == 4)
        {
            challangeEvents.SteyrHs50GunSelection = true;
        }

        if(coins > 0)
        {
            EnemyDamage(endEnemy);
            playerScoreList.totalKilledNumber += 1;

            // A streak grows only on a lethal headshot while the kill-all item is not recharging.
            if(currentHeadshot && enemiesDieStart == false && enemyDie)
            {
                StopCoroutine(AddEnemyTimer());
                StartCoroutine(AddEnemyTimer());
                playerScoreList.headshotNumber += 1;
                challangeEvents.canHeadshot = true;
                gameCenter.pauseInSeconds = 2f;
                doubleScore += 1;
                doubleHighscore.gameObject.SetActive(true);

                // Streak milestones trigger a short slow-motion burst.
                if(doubleScore == 2 || doubleScore == 10 || doubleScore == 20
                    || doubleScore == 30 || doubleScore == 40 || doubleScore == 50
                    || doubleScore == 60 || doubleScore == 70 || doubleScore == 80
                    || doubleScore == 90 || doubleScore == 100 || doubleScore == 150
                    || doubleScore == 200 || doubleScore == 250 || doubleScore == 300
                    || doubleScore == 400 || doubleScore == 500)
                {
                    StopCoroutine("SlowmotionOnHeadshot");
                    StartCoroutine("SlowmotionOnHeadshot");
                }
            }
            else
            {
                doubleScore = 0;
            }

            // Adds (streak - 1) * k, where k = 3 + 2 * sniperSelect. With sniperSelect 2 and a
            // streak of 3, k is 7 and the bonus is 14.
            if(doubleScore > 0)
            {
                coins += ((doubleScore * (3 + (gameCenter.guns.sniperSelect * 2))) - (3 + (gameCenter.guns.sniperSelect * 2)));
            }

            // Kills drive the tutorial at steps 4, 6 and 7.
            if(enemyDie)
            {
                if(helpStepToStep == 4)
                {
                    LeaderHelper(true);
                }

                if(helpStepToStep == 6)
                {
                    LeaderHelper(false);
                }

                if(helpStepToStep == 7)
                {
                    LeaderHelper(false);
                }
            }
            else
            {
                // A hit that does not kill fails the shooting challenges. Exact payouts of 2, 5
                // and 15 shrink to 1, 2 and 3, and other values pass through unchanged.
                challangeEvents.withoutWrongInShooting = false;
                challangeEvents.SVDGunSelection = false;
                challangeEvents.scoutRifleGunSelection = false;
                challangeEvents.QBU88GunSelection = false;
                challangeEvents.SteyrHs50GunSelection = false;

                if(coins == 2)
                {
                    coins = 1;
                }

                if(coins == 5)
                {
                    coins = 2;
                }

                if(coins == 15)
                {
                    coins = 3;
                }

                doubleScore = 0;
            }

            // Wallet coins are the integer part of coins / 3.5, so 20 coins credit 5, while the
            // running score gets the full 20.
            gameCenter.InLevelCoin += (int)(coins / 3.5f);
            gameCenter.totalCoins += (int)(coins / 3.5f);

            int currentHighscoreUpdate = gameCenter.GetHighscoreDicInt("CurrentHighscore");
            currentHighscoreUpdate += coins;
            gameCenter.SetHighscoreDic("CurrentHighscore", currentHighscoreUpdate.ToString());
            targetSpeed += extraSpeed;
            mainCoinsEffect.color = Color.yellow;
            mainCoinsEffect.text = "+" + coins.ToString();
            mainHealthEffect.SetActive(false);
        }
        else
        {
            // The player was hit: challenges fail, the streak resets, the red value shows, and the
            // enemy muzzle flash and gun sound play.
            challangeEvents.withoutWrongInShooting = false;
            challangeEvents.SVDGunSelection = false;
            challangeEvents.scoutRifleGunSelection = false;
            challangeEvents.QBU88GunSelection = false;
            challangeEvents.SteyrHs50GunSelection = false;
            challangeEvents.withoutWrongInShooting = false;
            doubleScore = 0;

            mainCoinsEffect.color = Color.red;
            mainCoinsEffect.text = coins.ToString();
            mainHealthEffect.SetActive(true);
            mainEnemy.GetComponent<EnemyCon>().muzzleGun.SetActive(true);

            audioManager.enemyAudioSource.clip = audioManager.enemyGuns[Random.Range(0, 
                audioManager.enemyGuns.Length)];
            audioManager.enemyAudioSource.pitch = getPitch;
            audioManager.enemyAudioSource.Play();

            enemyDie = false;
        }

        // The multiplier label appears only from x2 upward.
        if(doubleScore > 1)
        {
            doubleHighscore.text = "<size=20>x</size>" + doubleScore;
            doubleHighscoreImage.SetActive(true);
        }
        else 
        {
            doubleHighscore.text = string.Empty;
            doubleHighscoreImage.SetActive(false);
        }

        currentHeadshot = false;
        // Turning the effect off and on restarts it; it hides again 0.75 s after the latest shot.
        mainCoinsEffect.gameObject.SetActive(false);
        mainCoinsEffect.gameObject.SetActive(true);
        CancelInvoke("TurnOffCoinsEffect");
        Invoke("TurnOffCoinsEffect", 0.75f);

        // After a kill the slot is fully cleared: its soldier and icon are hidden, its timer is
        // refilled and it is disabled.
        if(cameraTargetID >= 0 && enemyDie)
        {
            enemyController[cameraTargetID].enemyTrans.SetActive(false);
            enemyController[cameraTargetID].ui.SetActive(false);
            enemyController[cameraTargetID].ui.GetComponent<Image>().fillAmount = 1;
            enemyController[cameraTargetID].enabled = false;
            randomSoldier[autoEnemyID].SetActive(false);
        }

        ShowHighscore();

        // A kill hands over to AutoSelect. Otherwise the same target returns, and its timer is the
        // shared fill minus min(0.11, extraEnemyHealth / 20); a multiplier of 1.0 removes 0.05.
        if(enemyDie)
        {
            enemyController[cameraTargetID].ui.GetComponent<Image>().fillAmount = 1;
            enemySelectTimer.SetActive(false);
            dontShootByEnemies = true;
            Invoke("AutoSelect", 0.5f);
        }
        else
        {
            enemyController[cameraTargetID].ui.GetComponent<Image>().fillAmount = enemySelectTimer.GetComponent<Image>().fillAmount;
            enemyController[cameraTargetID].ui.GetComponent<Image>().fillAmount -= 
                Mathf.Min(0.11f, extraEnemyHealth / 20f);
            EnemyFixed();
            StartTarget();
        }
    }

    /// <summary>
    /// A non-interactable button means that item is in use, so each with-flag and without-flag pair
    /// is set from that state.
    /// </summary>
    private void ItemsInChallange()
    {
        ///Challang items events.
        if(slowmotionButton.interactable == false)
        {
            challangeEvents.withUsingSlowmotionItem = true;
            challangeEvents.withoutUsingSlowmotionItem = false;
        }
        else
        {
            challangeEvents.withUsingSlowmotionItem = false;
            challangeEvents.withoutUsingSlowmotionItem = true;
        }

        if(enemiesDieButton.interactable == false)
        {
            challangeEvents.withUsingKillingEnemiesItem = true;
            challangeEvents.withoutUsingKillingEnemiesItem = false;
        }
        else
        {
            challangeEvents.withUsingKillingEnemiesItem = false;
            challangeEvents.withoutUsingKillingEnemiesItem = true;
        }

        if(headshotButton.interactable == false)
        {
            challangeEvents.withUsingHeadshotItem = true;
            challangeEvents.withoutUsingHeadshotItem = false;
        }
        else
        {
            challangeEvents.withUsingHeadshotItem = false;
            challangeEvents.withoutUsingHeadshotItem = true;
        }

        if(bulletproofButton.interactable == false)
        {
            challangeEvents.withUsingBulletproofItem = true;
            challangeEvents.withoutUsingBulletproofItem = false;
        }
        else
        {
            challangeEvents.withUsingBulletproofItem = false;
            challangeEvents.withoutUsingBulletproofItem = true;
        }
    }

    /// <summary>
    /// Adds min(0.075, extraEnemyHealth / 14) to every slot's timer, one slot per frame. A
    /// multiplier of 0.7 adds 0.05 to each.
    /// </summary>
    IEnumerator AddEnemyTimer()
    {
        for(int i = 0; i < enemyController.Length; i++)
        {
            enemyController[i].ui.GetComponent<Image>().fillAmount += 
                Mathf.Min(0.075f, (extraEnemyHealth / 14f));
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Ids 0–3 are slow motion, kill-all, headshot and bulletproof. Each one is used only if its
    /// button is interactable and at least one is in stock; it takes one from stock and disables
    /// the button until its recharge fills. Every call refreshes the four counters.
    /// </summary>
    public void OnUsingItems(int id)
    {
        if(id == 0 && slowmotionButton.interactable && gameCenter.items.slowMotionItem > 0)
        {
            // Slow-motion speed is 0.4 / targetSpeed, limited to the range 0.2–0.5. A bar speed of
            // 0.5 gives 0.8, limited to 0.5; 1.6 gives 0.25; 2.5 gives 0.16, raised to 0.2.
            float newTimeScaleShow = Mathf.Min((Mathf.Max((0.4f / targetSpeed), 0.2f)), 0.5f);
            OSTime.timeScale = newTimeScaleShow;

            slowmotionRevive.fillAmount = 0;
            slowmotionButton.interactable = false;
            gameCenter.items.slowMotionItem -= 1;

            if(gameCenter.items.slowMotionItem <= 0)
            {
                gameCenter.items.slowMotionItem = 0;
            }

            slowmotionEffect.SetActive(false);
            slowmotionEffect.SetActive(true);
            ItemsSound(0, 1f);
        }

        if(id == 1 && enemiesDieButton.interactable && gameCenter.items.killTotalEnemies > 0)
        {
            enemiesDieStart = true;
            enemiesDieRevive.fillAmount = 0;
            enemiesDieButton.interactable = false;
            gameCenter.items.killTotalEnemies -= 1;

            if(gameCenter.items.killTotalEnemies <= 0)
            {
                gameCenter.items.killTotalEnemies = 0;
            }

            int enimieCoins = 0;

            if(gameCenter.guns.sniperSelect <= 1)
            {
                challangeEvents.SVDGunSelection = true;
            }

            if(gameCenter.guns.sniperSelect == 2)
            {
                challangeEvents.scoutRifleGunSelection = true;
            }

            if(gameCenter.guns.sniperSelect == 3)
            {
                challangeEvents.QBU88GunSelection = true;
            }

            if(gameCenter.guns.sniperSelect == 4)
            {
                challangeEvents.SteyrHs50GunSelection = true;
            }

            // Each enabled slot is made the target in turn, killed with 9999 damage, worth 5
            // coins, and reset.
            for(int e = 0; e < enemyController.Length; e++)
            {
                if(enemyController[e].enabled)
                {
                    enemiesDeathCounter += 1;
                    enimieCoins += 5;
                    cameraTargetID = e;
                    EnemyDamage(9999);
                    CharacterReset(e, false);
                }
            }
            
            // Shooting(true) delivers these coins through SetCoins 0.1 s later.
            currentCoinScore = enimieCoins;
            currentDmg = 9999;
            autoEnemyID = Mathf.Max(0, Random.Range(-10, randomSoldier.Length - 1));
            Shooting(true);
            doubleScore = 0;
        }

        // While this button is non-interactable, Update pins the bar inside the headshot band.
        if(id == 2 && headshotButton.interactable && gameCenter.items.headshotItem > 0)
        {
            headshotRevive.fillAmount = 0;
            headshotButton.interactable = false;
            gameCenter.items.headshotItem -= 1;

            if(gameCenter.items.headshotItem <= 0)
            {
                gameCenter.items.headshotItem = 0;
            }

            slowmotionEffect.SetActive(false);
            slowmotionEffect.SetActive(true);
        }

        // While this button is non-interactable, OnDamage leaves health unchanged.
        if(id == 3 && bulletproofButton.interactable && gameCenter.items.bulletproofItem > 0)
        {
            bulletproofRevive.fillAmount = 0;
            bulletproofButton.interactable = false;
            gameCenter.items.bulletproofItem -= 1;

            if(gameCenter.items.bulletproofItem <= 0)
            {
                gameCenter.items.bulletproofItem = 0;
            }

            slowmotionEffect.SetActive(false);
            slowmotionEffect.SetActive(true);
        }

        slowmotionNumber.text = gameCenter.items.slowMotionItem.ToString();
        enemiesDieNumber.text = gameCenter.items.killTotalEnemies.ToString();
        headshotNumber.text = gameCenter.items.headshotItem.ToString();
        bulletproofNumber.text = gameCenter.items.bulletproofItem.ToString();
    }

    /// <summary>
    /// Recharges used items on Time.deltaTime, so OSTime slow motion does not stretch them.
    /// Kill-all takes 3 s; the others take their items' minValue in seconds. When slow motion
    /// recharges, OSTime returns to normal speed.
    /// </summary>
    private void OnUsingItemsUpdate()
    {
        if(enemiesDieStart)
        {
            enemiesDieRevive.fillAmount += ((1f) / 3f) * Time.deltaTime;

            if(enemiesDieRevive.fillAmount >= 1)
            {
                enemiesDieRevive.fillAmount = 1;
                enemiesDieStart = false;
                enemiesDieButton.interactable = true;
            }
        }

        if(slowmotionButton.interactable == false)
        {
            slowmotionRevive.fillAmount += ((1f) / gameCenter.items.getSlowMotionTime.minValue) * Time.deltaTime;

            if(slowmotionRevive.fillAmount >= 1)
            {
                slowmotionRevive.fillAmount = 1;
                OSTime.timeScale = 1;
                slowmotionButton.interactable = true;
            }
        }

        if(headshotButton.interactable == false)
        {
            headshotRevive.fillAmount += ((1f) / gameCenter.items.getHeadshotTime.minValue) * Time.deltaTime;

            if(headshotRevive.fillAmount >= 1)
            {
                headshotRevive.fillAmount = 1;
                headshotButton.interactable = true;
            }
        }

        if(bulletproofButton.interactable == false)
        {
            bulletproofRevive.fillAmount += ((1f) / gameCenter.items.getBulletproofTime.minValue) * Time.deltaTime;

            if(bulletproofRevive.fillAmount >= 1)
            {
                bulletproofRevive.fillAmount = 1;
                bulletproofButton.interactable = true;
            }
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time. The first 0.15 s passes at normal speed; the second passes
    /// at a scale of 0.15, about 1 real second, before normal speed returns.
    /// </summary>
    private IEnumerator SlowmotionOnHeadshot()
    {
        slowmotionEffect.SetActive(false);
        slowmotionEffect.SetActive(true);
        dontShootByEnemies = true;
        ItemsSound(1, 1.4f);
        Time.timeScale = 1f;
        yield return new WaitForSeconds(0.15f);
        Time.timeScale = 0.15f;
        yield return new WaitForSeconds(0.15f);
        Time.timeScale = 1f;
        dontShootByEnemies = false;
    }

    /// <summary>
    /// Enemy fire on the player. A random damage overlay shows, and health drops by dmg unless
    /// bulletproof is active. At zero or below, the round enters the down state: the revive bar is
    /// filled and the slow-motion and kill-all items are made ready for the revive. The pain sound
    /// plays 0.25 s later.
    /// </summary>
    public void OnDamage(int dmg)
    {
        damage[Random.Range(0, damage.Length)].SetActive(true);

        if(enemyDie == false)
        {
            mainEnemy.GetComponent<EnemyCon>().muzzleGun.SetActive(true);
        }

        audioManager.enemyAudioSource.clip = audioManager.enemyGuns[Random.Range(0, 
            audioManager.enemyGuns.Length)];
        audioManager.enemyAudioSource.pitch = getPitch;
        audioManager.enemyAudioSource.Play();

        int currentHealthUpdate = getIntCode(currentHealth);
        currentHealthUpdate -= dmg;

        // Health is written only while the bulletproof button is interactable, which means the
        // item is not in use.
        if(bulletproofButton.interactable)
        {
            currentHealth = "#" + currentHealthUpdate + "#";
        }

        challangeEvents.withoutPlayerDamage = false;
        CheckBlood();

        if(getIntCode(currentHealth) <= 0f)
        {
            currentHealth = "#0#";
            gameMenu[2].GetComponent<Image>().fillAmount = 1;
            slowmotionRevive.fillAmount = 1;
            enemiesDieRevive.fillAmount = 1;
            enemiesDieStart = false;
            slowmotionButton.interactable = true;
            enemiesDieButton.interactable = true;
            pauseAfterLost = true;
        }

        healthBar.text = getIntCode(currentHealth).ToString();

        Invoke("PlayerDamageBySound", 0.25f);
    }

    private void PlayerDamageBySound()
    {
        audioManager.player2AudioSource.clip = audioManager.playerDamage[Random.Range(0, 
            audioManager.playerDamage.Length)];
        audioManager.player2AudioSource.pitch = 0.9f;
        audioManager.player2AudioSource.Play();
    }

    /// <summary>
    /// Applies damage to the current target slot. At zero or below it marks a kill, plays a death
    /// animation and refreshes the item challenge flags; otherwise it plays the hit animation. A
    /// killed slot's health goes back to plain enemyMaxHealth, and CharacterReset applies the
    /// multiplier when the slot is reused.
    /// </summary>
    private void EnemyDamage(int damage)
    {
        enemyController[cameraTargetID].health -= damage;

        if(enemyController[cameraTargetID].health <= 0.0f)
        {
            enemyDie = true;
            enemyController[cameraTargetID].health = enemyMaxHealth;

            disID  += 1;

            if(disID > 2)
            {
                disID = 1;
            }

            mainEnemy.GetComponent<EnemyCon>().mainEnemy.GetComponent<Animator>().CrossFade("die" + disID, 0.15f, 0, 0f);
            challangeEvents.consecutiveShooting = true;
            ItemsInChallange();
        }
        else
        {
            enemyDie = false;
            mainEnemy.GetComponent<EnemyCon>().mainEnemy.GetComponent<Animator>().CrossFade("damage", 0.15f, 0, 0f);
        }

        crossDamage.SetActive(true);
        mainEnemy.GetComponent<EnemyCon>().bloodEnemy.SetActive(false);
        mainEnemy.GetComponent<EnemyCon>().bloodEnemy.SetActive(true);

        // While the streak label is visible, the last four damage clips are left out of the pick.
        if(doubleHighscore.gameObject.activeSelf)
        {
            audioManager.enemy2AudioSource.clip = audioManager.enemyDamage[Random.Range(0, 
                audioManager.enemyDamage.Length - 4)];
        }
        else
        {
            audioManager.enemy2AudioSource.clip = audioManager.enemyDamage[Random.Range(0, 
                audioManager.enemyDamage.Length)];
        }
        
        audioManager.enemy2AudioSource.Play();
    }

    private void TurnOffCoinsEffect()
    {
        mainCoinsEffect.gameObject.SetActive(false);
        mainHealthEffect.SetActive(false);
    }

    /// <summary>
    /// Refreshes the wallet, running score and best score labels, then checks challenges. An
    /// unfinished challenge whose conditions match this shot's flags gains one; a mismatch sets it
    /// back to zero, so progress counts consecutive matching shots. Reaching the challenge's target
    /// marks it done.
    /// </summary>
    private void ShowHighscore()
    {
        highscore.text = gameCenter.totalCoins.ToString();
        mainScore.text = gameCenter.GetHighscoreDicInt("CurrentHighscore").ToString();
        lastScore.text = Mathf.Max(0, gameCenter.bestHighscore).ToString();

        if(ChallangeScript._mainchallange != null)
        {
            for(int i = 0; i < ChallangeScript.buildNewChallanges.Length; i++)
            {
                if(ChallangeScript.buildNewChallanges[i].challangeEnabled == false)
                {
                    if(ChallangeScript.buildNewChallanges[i].GetCompareChallanges(challangeEvents))
                    {
                        ChallangeScript.buildNewChallanges[i].newEvents.currentValue += 1;

                        // Kill-all kills count one each: 3 kills add 1 above and 2 here.
                        if(challangeEvents.withUsingKillingEnemiesItem)
                        {
                            ChallangeScript.buildNewChallanges[i].newEvents.currentValue += (enemiesDeathCounter - 1);
                            enemiesDeathCounter = 0;
                        }
                    }
                    else
                    {
                        ChallangeScript.buildNewChallanges[i].newEvents.currentValue = 0;
                    }

                    if(ChallangeScript.buildNewChallanges[i].newEvents.currentValue >= 
                        ChallangeScript.buildNewChallanges[i].isCurrentValue)
                    {
                        ChallangeScript.buildNewChallanges[i].challangeEnabled = true;
                        newChallangeMassage.SetActive(false);
                        newChallangeMassage.SetActive(true);
                        ChallangeScript.collectChallange = true;
                        Debug.Log("Challange " + i + "Is Done!");
                    }
                }
            }
        }

        // Fresh flags for the next shot.
        challangeEvents = new gEvetnts();
    }

    /// <summary>
    /// Reloads the current scene. Static fields such as startHardcore, highscoreNow and
    /// pauseGameInHelper keep their values.
    /// </summary>
    public void OnRestart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    ////Check blood effect.
    private void CheckBlood()
    {
        // Integer halving: with a maximum of 5 the limit is 2, so 2 health or less shows the lens
        // at half alpha.
        if(getIntCode(currentHealth) <= (getIntCode(maxHealth) / 2))
        {
            bloodLens.color = new Color(1f, 1f, 1f, 0.5f);
        }
        else
        {
            bloodLens.color = new Color(1f, 1f, 1f, 0f);
        }
    }
}
