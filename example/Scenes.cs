// The example's scenes: what the editor's two scenes would hold, built in code. Every object that
// the scripts' serialized fields name is made here with the component the script uses on it, and
// wired while its root is inactive, so each Awake sees its fields set. The data (prices, counts,
// texts) is the example's own.
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the menu and game levels in code for EngineHost; each builder ends by activating its
/// roots, and anything created under an inactive parent waits for that activation.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Level 0 is the menu and level 1 is the game; each builder is handed to EngineHost under that
    /// index.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterLevel(0, Menu);
        EngineHost.RegisterLevel(1, Game);
    }

    /// <summary>
    /// Roots start inactive so that components added during wiring, including those on descendants,
    /// do not wake before their fields are assigned; the builders activate their roots as the last
    /// step.
    /// </summary>
    static GameObject Root(string name)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// The active flag sets only the object's own state: an active child stays hidden until every
    /// ancestor is active, and an inactive child stays hidden even after its root is activated.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Creates the child, adds T to it and returns the component rather than the object.
    /// </summary>
    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text t = Add<Text>(name, parent, active);
        t.text = text;
        return t;
    }

    /// <summary>
    /// A fill of 1 is the default and is not printed by Player.Describe; a value below 1, such as
    /// the game's empty health regeneration bar, does show.
    /// </summary>
    static Image Bar(string name, GameObject parent, float fill = 1f, bool active = true)
    {
        Image image = Add<Image>(name, parent, active);
        image.fillAmount = fill;
        return image;
    }

    /// <summary>
    /// The Text and the PersianTextRealTime share one object, and only the latter is returned; the
    /// label's text starts empty.
    /// </summary>
    static PersianTextRealTime PersianLabel(string name, GameObject parent, bool active = true)
    {
        return Label(name, parent, "", active).gameObject.AddComponent<PersianTextRealTime>();
    }

    /// <summary>
    /// Assets are created in memory with nothing but a name, and that name is what the screen
    /// report shows for sprites.
    /// </summary>
    static T Asset<T>(string name) where T : Object, new() { return new T { name = name }; }

    /// <summary>
    /// Numbers the clips from 1: Clips("enemy hit", 4) gives "enemy hit 1" through "enemy hit 4".
    /// </summary>
    static AudioClip[] Clips(string name, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = Asset<AudioClip>(name + " " + (i + 1));
        return clips;
    }

    /// <summary>
    /// Both ad panels start hidden under the given parent, and the message text sits inside the
    /// message panel with a Text and a PersianTextRealTime on the same object. Menu and Game each
    /// call this once, for their own canvas.
    /// </summary>
    static TaplighManager Tapligh(GameObject parent)
    {
        TaplighManager tapligh = Add<TaplighManager>("Tapligh", parent);
        tapligh.LoadingPanel = Obj("AdLoading", parent, false);
        tapligh.MassagePanel = Obj("AdMessage", parent, false);
        tapligh.TextBox = Label("AdMessageText", tapligh.MassagePanel);
        tapligh.TextBoxSetPersian = tapligh.TextBox.gameObject.AddComponent<PersianTextRealTime>();
        return tapligh;
    }

    /// <summary>
    /// The upMenu is a plain object, not a component, that holds the panel's parts. The Unlocked
    /// subtree starts visible and the Locked one hidden; the prices, buttons and five level toggles
    /// sit under them, with UpgradeDone hidden and the upgrade and select buttons visible.
    /// </summary>
    static upMenu UpgradePanel(GameObject panel, float scale)
    {
        upMenu up = new upMenu { scaleUpgrade = scale };
        up.mainGunRoot = Obj("Unlocked", panel);
        up.lockGunRoot = Obj("Locked", panel, false);
        up.upgradeCoins = Label("UpgradePrice", up.mainGunRoot);
        up.upgradeButton = Add<Button>("UpgradeButton", up.mainGunRoot);
        up.upgradeButtonFinished = Add<Button>("UpgradeDone", up.mainGunRoot, false);
        up.selectButton = Add<Button>("SelectButton", up.mainGunRoot);
        up.unlockCoinsNumber = Label("UnlockPrice", up.lockGunRoot);
        up.upgradeIcons = new Toggle[5];
        for (int i = 0; i < 5; i++) up.upgradeIcons[i] = Add<Toggle>("Level" + (i + 1), up.mainGunRoot);
        return up;
    }

    /// <summary>
    /// The row starts inactive and gets an Image. Each part is moved under it, and the same array
    /// becomes optimizePanel; callers that build the parts as the row's own children therefore pass
    /// an empty array and set optimizePanel afterwards.
    /// </summary>
    static LeaderClass Row(string name, GameObject parent, GameObject[] parts)
    {
        LeaderClass row = Add<LeaderClass>(name, parent, false);
        row.gameObject.AddComponent<Image>();
        row.optimizePanel = parts;
        foreach (GameObject part in parts) part.transform.SetParent(row.transform);
        return row;
    }

    static void Menu()
    {
        GameObject canvas = Root("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<FPSDisplay>();
        // The upSystem is a plain object built here with its two settings, and it is given to
        // UpTest before the canvas is activated.
        canvas.AddComponent<UpTest>().UpgradeSystem = new upSystem { activeClass = true, mainUpgradeID = 3 };
        canvas.AddComponent<PersianText>().arabicType = "تیرانداز دلیر";
        // The version label carries both its text and a GetVersionGame component on the same
        // object.
        Label("Version", canvas, "1.0.3").gameObject.AddComponent<GetVersionGame>();
        Add<DistanceGizmos>("SpawnPoint", canvas).distance = 5f;

        // GameMenu sits on the canvas itself. Every panel it controls starts hidden, except
        // TelegramReward, which starts visible.
        GameMenu menu = canvas.AddComponent<GameMenu>();
        menu.coinsNumber = Label("Coins", canvas);
        menu.loadingMenu = Obj("PurchaseLoading", canvas, false);
        menu.soundOnOff = Obj("SoundOffIcon", canvas, false);
        menu.exitMenu = Obj("ExitPanel", canvas, false);
        menu.shopMenu = Obj("CoinShop", canvas, false);
        menu.purchaseFinish = Obj("PurchaseFinished", canvas, false);
        menu.purchaseMessageNumber = Label("PurchasedCoins", menu.purchaseFinish);
        menu.loadSaz = Obj("Saz", canvas, false);
        menu.telegramFollowTrans = Obj("TelegramReward", canvas);

        // The whole upgrade shop starts hidden, and all ten entries share one AudioSource holding
        // the buy clip.
        GameObject shop = Obj("UpgradeShop", canvas, false);
        AudioSource shopSound = Add<AudioSource>("ShopSound", canvas);
        shopSound.clip = Asset<AudioClip>("buy");
        // Prices are indexed by n - 1, so rifle 1 costs 0 and rifle 6 costs 25000; each price is
        // wrapped in # on both sides, giving "#4000#" for rifle 3.
        int[] unlockPrices = { 0, 1500, 4000, 9000, 16000, 25000 };
        for (int n = 1; n <= 6; n++)
        {
            UpgradeMenu rifle = Add<UpgradeMenu>("Rifle" + n, shop);
            // The upgrade scale drops by 2 per rifle, from 18 for rifle 1 down to 8 for rifle 6.
            rifle.upgradeStore = UpgradePanel(rifle.gameObject, 20f - 2f * n);
            rifle.upgradeStore.gunNumber = n;
            rifle.upgradeStore.unlockGunCoinNumber = "#" + unlockPrices[n - 1] + "#";
            // Rifles get an empty buyMenu, while the items below get one with an ID, a price and
            // their own labels and button.
            rifle.shopStore = new buyMenu();
            rifle.aSource = shopSound;
        }
        // Items 1 to 4 cost 250, 100, 150 and 200 and all use an upgrade scale of 12; their
        // gunNumber and unlock price are left unset.
        int[] itemPrices = { 250, 100, 150, 200 };
        for (int n = 1; n <= 4; n++)
        {
            UpgradeMenu item = Add<UpgradeMenu>("Item" + n, shop);
            item.upgradeStore = UpgradePanel(item.gameObject, 12f);
            item.shopStore = new buyMenu { itemID = n, itemCoinNumber = "#" + itemPrices[n - 1] + "#" };
            item.shopStore.itemCoins = Label("ItemPrice", item.gameObject);
            item.shopStore.itemCounterText = Label("ItemCount", item.gameObject);
            item.shopStore.itemButton = Add<Button>("BuyButton", item.gameObject);
            item.aSource = shopSound;
        }

        AdControllerInMenu video = Add<AdControllerInMenu>("VideoReward", canvas);
        // The video reward gets a Minute value of 3, and its timer label starts at +300; the coin
        // image and the label are children of the reward object.
        video.Minute = 3f;
        video.CoinImage = Add<Image>("VideoCoin", video.gameObject);
        video._Text = Label("VideoTimer", video.gameObject, "+300");
        Tapligh(canvas);

        // The leaderboard and all its parts start hidden, and the trophy sprites run bronze,
        // silver, gold, diamond at indices 0 to 3.
        LeaderboardScript board = Add<LeaderboardScript>("Leaderboard", canvas, false);
        GameObject panel = board.gameObject;
        board.playerTrophy = new[] { Asset<Sprite>("Bronze"), Asset<Sprite>("Silver"), Asset<Sprite>("Gold"), Asset<Sprite>("Diamond") };
        board.loading = Obj("BoardLoading", panel, false);
        board.mainParent = Obj("Rows", panel, false);
        // The row container starts scaled to 0.01 in x and y, with z left at 1.
        board.mainParent.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
        board.backG = Obj("BoardBackground", panel, false);
        board.messageRoot = Obj("BoardMessage", panel, false);
        board.messageText = PersianLabel("BoardMessageText", board.messageRoot);
        board.messageRoot2 = Obj("NoScoreNotice", panel, false);
        Label("NoScoreText", board.messageRoot2, "ابتدا یک امتیاز ثبت کنید");
        board.outInRanking = Obj("OutOfRanking", panel, false);
        board.outRank = Label("OutRank", board.outInRanking);
        board.outScore = Label("OutScore", board.outInRanking);
        board.trophySelect = (RectTransform)Obj("TrophyMarker", panel, false).transform;
        board.trophyButton = new RectTransform[4];
        // The four trophy buttons sit at x = -150 + 100 i, which gives -150, -50, 50 and 150; all
        // are at y 300 and measure 80 by 80.
        for (int i = 0; i < 4; i++)
        {
            board.trophyButton[i] = (RectTransform)Add<Button>("Trophy" + (i + 1), panel).transform;
            board.trophyButton[i].anchoredPosition3D = new Vector3(-150f + 100f * i, 300f, 0f);
            board.trophyButton[i].sizeDelta = new Vector2(80f, 80f);
        }

        // Prefabs is a separate root that nothing here activates, so the row and header under it
        // stay inactive templates referenced by the board.
        GameObject prefabs = Root("Prefabs");
        // The player row's rank, trophy, name and score are created directly under the row, so Row
        // gets no parts, and optimizePanel is set from these four afterwards.
        LeaderClass row = Row("PlayerRow", prefabs, new GameObject[0]);
        row.playerClass = new leaderC
        {
            rank = Label("Rank", row.gameObject),
            trophy = Add<Image>("RowTrophy", row.gameObject),
            name = PersianLabel("Name", row.gameObject),
            score = Label("Score", row.gameObject),
        };
        row.optimizePanel = new[] { row.playerClass.rank.gameObject, row.playerClass.trophy.gameObject, row.playerClass.name.gameObject, row.playerClass.score.gameObject };
        row.playersMedals = new leaderC2();
        board.playerClass = row.gameObject;

        LeaderClass header = Row("MedalHeader", prefabs, new GameObject[0]);
        header.playerClass = new leaderC();
        // The header holds a cup image, four cup-name labels and three medal labels, each with its
        // Persian text; only the cup image is listed in optimizePanel.
        header.playersMedals = new leaderC2 { mainCuxpSprite = Add<Image>("Cup", header.gameObject), cupNames = new GameObject[4], cupTypes = new GameObject[3] };
        string[] cups = { "جام برنز", "جام نقره", "جام طلا", "جام الماس" };
        for (int i = 0; i < 4; i++) header.playersMedals.cupNames[i] = Label("CupName" + (i + 1), header.gameObject, cups[i]).gameObject;
        string[] medals = { "مدال طلا", "مدال نقره", "مدال برنز" };
        for (int i = 0; i < 3; i++) header.playersMedals.cupTypes[i] = Label("Medal" + (i + 1), header.gameObject, medals[i]).gameObject;
        header.optimizePanel = new[] { header.playersMedals.mainCuxpSprite.gameObject };
        board.playerMedals = header.gameObject;

        // The AdadPlugin gets a root of its own, created inactive like the others.
        GameObject adad = Root("AdadPrefab");
        adad.AddComponent<AdadPlugin>();

        // Activation comes last and in this order, so the canvas and its active children wake
        // first and the AdadPlugin after them.
        canvas.SetActive(true);
        adad.SetActive(true);
    }

    static void Game()
    {
        // GameManager and an in-game GameMenu share the root object, and inGame is set before the
        // root is activated.
        GameObject root = Root("Game");
        GameManager game = root.AddComponent<GameManager>();
        GameMenu menu = root.AddComponent<GameMenu>();
        menu.inGame = true;

        GameObject cam = Obj("Main Camera", root);
        // Camera.main looks cameras up by the MainCamera tag.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        cam.AddComponent<Animator>();
        game.mCamera = cam;
        // The scope is a child of the camera with its own Animator, and Player is an empty object.
        game.camScope = Obj("Scope", cam);
        game.camScope.AddComponent<Animator>();
        game.idleChr = Obj("Player", root);

        // In the game the canvas is a child of the root rather than a root of its own, so it wakes
        // when the root is activated.
        GameObject canvas = Obj("Canvas", root);
        canvas.AddComponent<Canvas>();
        // The game's GameMenu gets only the coin label and the purchase panels, a subset of the
        // fields the menu scene assigns.
        menu.coinsNumber = Label("Coins", canvas);
        menu.loadingMenu = Obj("PurchaseLoading", canvas, false);
        menu.shopMenu = Obj("CoinShop", canvas, false);
        menu.purchaseFinish = Obj("PurchaseFinished", canvas, false);
        menu.purchaseMessageNumber = Label("PurchasedCoins", menu.purchaseFinish);

        game.highscore = Label("TotalCoins", canvas);
        game.mainScore = Label("Score", canvas);
        game.lastScore = Label("BestScore", canvas);
        game.healthBar = Label("Health", canvas);
        // The health regeneration bar starts empty, so the screen report shows its fill.
        game.healthFild = Bar("HealthRegen", canvas, 0f);
        game.bloodLens = Add<Image>("BloodLens", canvas);
        game.mainTargetRoot = Obj("AimBar", canvas);
        game.mainTargetAnimator = game.mainTargetRoot.AddComponent<Animator>();
        // The aim bar carries an Animator; its value scrollbar starts visible and the shot
        // scrollbar hidden.
        game.mainTarget = Add<Scrollbar>("AimBarValue", game.mainTargetRoot);
        game.mainTarget2 = Add<Scrollbar>("AimBarShot", game.mainTargetRoot, false);
        game.shootingButtonRoot = Obj("ShootButtons", canvas);
        game.shootingButton = Obj("ShootButton", game.shootingButtonRoot, false);
        game.enemySelectTimer = Bar("TargetTimer", canvas, 1f, false).gameObject;
        game.mainCoinsEffect = Label("ScorePopup", canvas, "", false);
        game.mainHealthEffect = Obj("HealthLost", canvas, false);
        game.doubleHighscore = Label("Combo", canvas, "", false);
        game.doubleHighscoreImage = Obj("ComboBadge", canvas, false);
        game.crossDamage = Obj("HitMarker", canvas, false);
        game.enemyWaveRoot = Obj("Wave", canvas, false);
        game.enemyWaveNumber = Label("WaveNumber", game.enemyWaveRoot);
        game.pauseMenuUI = Obj("PauseMenu", canvas, false);
        game.newChallangeMassage = Obj("ChallengeDone", canvas, false);
        game.sniperImage = Add<Image>("RifleImage", canvas);
        game.sniperName = Label("RifleName", canvas);
        // There are six rifle sprites, matching the six rifles that the menu's upgrade shop
        // builds.
        game.sniperSprite = new[] { Asset<Sprite>("SVD"), Asset<Sprite>("SV98"), Asset<Sprite>("Type88"), Asset<Sprite>("Steyr HS50"), Asset<Sprite>("New 01"), Asset<Sprite>("New 02") };

        game.damage = new GameObject[3];
        for (int i = 0; i < 3; i++) game.damage[i] = Obj("Damage" + (i + 1), canvas, false);

        GameObject timers = Obj("EnemyTimers", canvas);
        game.soldierUI = new GameObject[4];
        game.randomSoldier = new GameObject[4];
        // Creates four enemy timers, each a full, hidden bar with an AIScript, paired with four
        // hidden soldiers under the root at x = -15 + 10 i and z = 40 + 5 i; soldier 3, for
        // example, stands at (5, 0, 50).
        for (int i = 0; i < 4; i++)
        {
            game.soldierUI[i] = Bar("EnemyTimer" + (i + 1), timers, 1f, false).gameObject;
            game.soldierUI[i].AddComponent<AIScript>();
            game.randomSoldier[i] = Obj("Soldier" + (i + 1), root, false);
            game.randomSoldier[i].transform.position = new Vector3(-15f + 10f * i, 0f, 40f + 5f * i);
        }
        // The enemy's body and head start visible, and its blood and muzzle flash hidden; the body
        // carries the Animator.
        EnemyCon enemy = Add<EnemyCon>("Enemy", root);
        enemy.mainEnemy = Obj("EnemyBody", enemy.gameObject);
        enemy.mainEnemy.AddComponent<Animator>();
        enemy.headEnemy = Obj("EnemyHead", enemy.gameObject);
        enemy.bloodEnemy = Obj("EnemyBlood", enemy.gameObject, false);
        enemy.muzzleGun = Obj("EnemyMuzzle", enemy.gameObject, false);
        game.mainEnemy = enemy.gameObject;

        game.leaderHelpTrans = Obj("DialogNext", canvas, false);
        string[] dialogs =
        {
            "سرباز، به میدان نبرد خوش آمدی", "دشمن را با دوربین پیدا کن", "وقتی نشانگر در محدوده است شلیک کن",
            "نزدیک بالای نوار به سر می زنی", "چند دشمن را از پا در بیاور", "دشمنان بیشتری در راهند",
            "از وسایل کمکی استفاده کن", "هر وسیله پس از استفاده پر می شود", "آماده ای؟ نبرد شروع شد",
        };
        game.dialogList = new GameObject[dialogs.Length];
        // Creates nine hidden dialog labels, one per string, named Dialog1 to Dialog9 in order;
        // DialogNext starts hidden as well.
        for (int i = 0; i < dialogs.Length; i++) game.dialogList[i] = Label("Dialog" + (i + 1), canvas, dialogs[i], false).gameObject;

        // Each of the four items has a button, a recharge bar that starts full and a count label,
        // all under Items.
        game.itemsRoot = Obj("Items", canvas);
        game.slowmotionButton = Add<Button>("SlowMotionButton", game.itemsRoot);
        game.slowmotionRevive = Bar("SlowMotionRecharge", game.itemsRoot);
        game.slowmotionNumber = Label("SlowMotionCount", game.itemsRoot);
        game.enemiesDieButton = Add<Button>("KillAllButton", game.itemsRoot);
        game.enemiesDieRevive = Bar("KillAllRecharge", game.itemsRoot);
        game.enemiesDieNumber = Label("KillAllCount", game.itemsRoot);
        game.headshotButton = Add<Button>("HeadshotButton", game.itemsRoot);
        game.headshotRevive = Bar("HeadshotRecharge", game.itemsRoot);
        game.headshotNumber = Label("HeadshotCount", game.itemsRoot);
        game.bulletproofButton = Add<Button>("BulletproofButton", game.itemsRoot);
        game.bulletproofRevive = Bar("BulletproofRecharge", game.itemsRoot);
        game.bulletproofNumber = Label("BulletproofCount", game.itemsRoot);
        game.slowmotionEffect = Obj("ItemEffect", canvas, false);

        // sfxMan is a plain object. Its six sources are children of the root, and its clip arrays
        // have the sizes given here, such as four enemy hit clips.
        game.audioManager = new sfxMan
        {
            enemyAudioSource = Add<AudioSource>("EnemyGunSound", root),
            enemy2AudioSource = Add<AudioSource>("EnemyHitSound", root),
            playerAudioSource = Add<AudioSource>("PlayerGunSound", root),
            player2AudioSource = Add<AudioSource>("PlayerVoice", root),
            itemsAudioSource = Add<AudioSource>("ItemsSound", root),
            musicSource = Add<AudioSource>("GameMusic", root),
            enemyGuns = Clips("enemy shot", 2),
            enemyDamage = Clips("enemy hit", 4),
            enemyDeath = Clips("enemy death", 1),
            sinperGuns_AM50 = Clips("rifle shot", 2),
            startWithGun = Clips("reload", 2),
            playerDamage = Clips("player hurt", 2),
            itemsAudio = Clips("item", 2),
            gameMusic = Clips("battle music", 1),
        };

        // gameMenu has ten slots, filled out of order: 0 is the revive panel, 1 the choice, 2 the
        // countdown bar and 3 game over; 4 and 9 are the two revive price labels, and 5, 7 and 8
        // the hidden hints under game over. Slot 6 is the in-game coin label, which sits on the
        // canvas and starts visible.
        game.gameMenu = new GameObject[10];
        AdControllerInGame revive = Add<AdControllerInGame>("RevivePanel", canvas, false);
        game.gameMenu[0] = revive.gameObject;
        revive.RvivePanel1 = Obj("ReviveSingle", revive.gameObject, false);
        revive.RevivePanel2_1 = Obj("ReviveByCoins", revive.gameObject, false);
        revive.RevivePanel2_2 = Obj("ReviveByVideo", revive.gameObject, false);
        game.gameMenu[1] = Obj("ReviveChoice", revive.gameObject, false);
        game.gameMenu[2] = Bar("ReviveCountdown", revive.gameObject).gameObject;
        game.gameMenu[4] = Label("RevivePrice", revive.RevivePanel2_1).gameObject;
        game.gameMenu[9] = Label("RevivePriceSingle", revive.RvivePanel1).gameObject;
        GameObject over = Obj("GameOver", canvas, false);
        game.gameMenu[3] = over;
        game.gameMenu[5] = Label("HintFirstLoss", over, "از وسایل کمکی استفاده کن", false).gameObject;
        game.gameMenu[6] = Label("CoinsInGame", canvas).gameObject;
        game.gameMenu[7] = Label("HintSecondLoss", over, "تفنگ خود را ارتقا بده", false).gameObject;
        game.gameMenu[8] = Label("HintRate", over, "به بازی امتیاز بده", false).gameObject;
        // The final score labels live under the GameOver panel, so they show only together with
        // it.
        game.finishGame = new endG
        {
            newScore = Label("FinalScore", over),
            bestScore = Label("FinalBestScore", over),
            totalKilled = Label("FinalKills", over),
            totalHeadshot = Label("FinalHeadshots", over),
        };
        // The double-coins button starts active but sits inside the hidden GameOver panel.
        RewardByVideo reward = Add<RewardByVideo>("DoubleCoins", over);
        reward.adAlarm = Obj("DoubleCoinsButton", reward.gameObject);

        // The challenge panel starts hidden. Each of its three slots gets a text, an award label,
        // a done toggle and a hidden paid panel holding its own coin label.
        ChallangeScript challenges = Add<ChallangeScript>("Challenges", canvas, false);
        game.challangeMenu = challenges.gameObject;
        challenges.startGame = Obj("ChallengesContinue", challenges.gameObject, false);
        challenges.gameChallange = new challangeGame[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = Obj("Challenge" + (i + 1), challenges.gameObject);
            challenges.gameChallange[i] = new challangeGame
            {
                challangeName = "Challenge" + (i + 1),
                challangeFrame = PersianLabel("ChallengeText" + (i + 1), slot),
                collectCoinsText = Label("ChallengeAward" + (i + 1), slot),
                toggleIsEnabled = Add<Toggle>("ChallengeDone" + (i + 1), slot),
                challagneFull = Obj("ChallengePaid" + (i + 1), slot, false),
            };
            challenges.gameChallange[i].challangeFullCoins = Label("ChallengePaidCoins" + (i + 1), challenges.gameChallange[i].challagneFull);
        }
        string[] parts =
        {
            "شلیک پیاپی ", "هدشات ", "بدون تیر خطا ", "بدون آسیب ",
            "بدون حرکت آهسته ", "با حرکت آهسته ", "بدون کشتن همه ", "با کشتن همه ",
            "بدون هدشات خودکار ", "با هدشات خودکار ", "بدون ضد گلوله ", "با ضد گلوله ",
            "با دراگانوف ", "با تفنگ دوم ", "با تفنگ سوم ", "با تفنگ چهارم ",
        };
        // There is one entry per text part; only parts 7 and 9 have blockID 1, and all others have
        // -1.
        int[] blocks = { -1, -1, -1, -1, -1, -1, -1, 1, -1, 1, -1, -1, -1, -1, -1, -1 };
        challenges.mainChallangeTexts = new chaTextA { startChallange = "بار ", endChallange = "انجام بده", challangeParts = new chaTextB[parts.Length] };
        for (int i = 0; i < parts.Length; i++)
            challenges.mainChallangeTexts.challangeParts[i] = new chaTextB { name = "part" + i, textPart = parts[i], coinsValue = 10 + 5 * (i % 4), blockID = blocks[i] };

        // The game canvas gets its own ad panels, separate from the menu's.
        Tapligh(canvas);

        HintLoading hints = Add<HintLoading>("LoadingHints", canvas);
        hints.randomHint = Obj("Hints", hints.gameObject);
        string[] hintTexts = { "با هدشات سکه بیشتری بگیر", "وسایل را در فروشگاه بخر", "هر موج دشمن سریع تر است" };
        // Creates three hidden hint labels under Hints, and dialogVoice gets one clip per hint,
        // its count taken from hintTexts.Length.
        for (int i = 0; i < hintTexts.Length; i++) Label("Hint" + (i + 1), hints.randomHint, hintTexts[i], false);
        hints.dialogVoice = Clips("hint voice", hintTexts.Length);
        // Music is its own root, outside the Game root, and it is activated just before that root.
        GameObject music = Root("Music");
        music.AddComponent<AudioSource>();
        hints.MusicSourc = music;
        hints.audioManager = Asset<AudioClip>("menu music");

        GameObject ranks = Obj("RankRows", canvas);
        // Row moves each text object from RankRows into its own row. The rows are placed at y 100
        // and 900 and then activated, but they become visible only once the Game root is.
        for (int i = 0; i < 2; i++)
        {
            LeaderClass rankRow = Row("RankRow" + (i + 1), ranks, new[] { Obj("RankRowText" + (i + 1), ranks) });
            rankRow.transform.position = new Vector3(0f, 100f + 800f * i, 0f);
            rankRow.gameObject.SetActive(true);
        }

        music.SetActive(true);
        root.SetActive(true);
    }
}
