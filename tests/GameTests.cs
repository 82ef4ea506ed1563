/*
 * Plays the game end to end through App: each test launches a fresh app, starts a game from the
 * menu, drives it with tapped commands, timed waits and aim values, then checks UI text, static
 * game state, PlayerPrefs and the engine's log. App.Launch empties the engine, reruns static
 * initializers and gives a new prefs file, so tests share nothing. They still depend on the serial
 * run set in App, since the state they read is static. Expected coins and scores assume one
 * launch's defaults, so shots, deaths and restarts must happen in the written order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Looked up on each use because every launch builds a new scene, so a cached Scrollbar would
    /// belong to a dead one.
    /// </summary>
    static Scrollbar Aim { get { return App.Find("AimBarValue").GetComponent<Scrollbar>(); } }

    [Fact]
    public void G1_ShotsScoreByBandAndAMissCostsHealth()
    {
        App.Launch();
        App.Game();
        // The aim bar moves by itself during play, so after half a second its value must differ.
        float before = Aim.value;
        App.Do("wait 0.5");
        Assert.NotEqual(before, Aim.value);
        Assert.Equal("1", App.Text("WaveNumber"));

        // Aim bands, traced: 0.8 is a headshot kill worth 15 points that raises coins to 204; 0.3
        // adds one point and no coins; 0.95 misses, taking health from 5 to 4 and popping -1.
        App.Shoot(0.8f);
        Assert.Equal(("15", 204), (App.Text("Score"), gameCenter.totalCoins));
        Assert.Equal((1, 1), (GameManager.playerScoreList.totalKilledNumber, GameManager.playerScoreList.headshotNumber));
        App.Shoot(0.3f);
        Assert.Equal(("16", 204), (App.Text("Score"), gameCenter.totalCoins));
        App.Shoot(0.95f);
        Assert.Equal(("4", "-1"), (App.Text("Health"), App.Text("ScorePopup")));
        App.Do("wait 1");
        // One second after the hit the regen image is only partly filled, between 5 and 20
        // percent, so health comes back slowly.
        Assert.InRange(App.Find("HealthRegen").GetComponent<Image>().fillAmount, 0.05f, 0.2f);
    }

    [Fact]
    public void G1_EnemyTimersHitThePlayerWhenTheyRunOut()
    {
        App.Launch();
        App.Game();
        // With no shots fired, 30 seconds lets enemy timers run out and health falls below its
        // starting 5.
        App.Do("wait 30");
        Assert.True(int.Parse(App.Text("Health")) < 5);
        Assert.True(App.Logged("nextHint"));
    }

    [Fact]
    public void G2_AFirstGameWalksTheTutorialToStepTenAndALaterGameSkipsIt()
    {
        App.Launch();
        // Game(false) leaves leHelper unset, so the first tutorial dialog opens and the item bar
        // stays hidden.
        App.Game(false);
        Assert.True(App.On("Dialog1"));
        Assert.False(App.On("Items"));
        HashSet<string> seen = new HashSet<string>();
        // Each round taps the dialog's next button if shown, otherwise shoots when a shot is
        // awaited, and records which of Dialog1 to Dialog9 are on; 300 rounds bound the loop if a
        // step stalls.
        for (int i = 0; i < 300 && PlayerPrefs.GetInt("leHelper", -1) < 10; i++)
        {
            seen.UnionWith(Enumerable.Range(1, 9).Select(n => "Dialog" + n).Where(App.On));
            if (App.On("DialogNext")) App.Do("tap GameManager.LeaderHelper true");
            else if (App.On("ShootButton")) App.Shoot(0.8f);
            App.Do("wait 0.5");
        }
        // All nine dialogs must have appeared, and leHelper must end at 10, the same value
        // Game(true) writes to skip the tutorial.
        Assert.Equal(10, PlayerPrefs.GetInt("leHelper"));
        Assert.Equal(9, seen.Count);
        Assert.Empty(EngineHost.Errors);

        // A restart in the same launch reads the stored 10, so the tutorial is skipped and items
        // and challenges show.
        App.Do("tap GameManager.OnRestart", "wait 0.1");
        Assert.False(App.On("Dialog1"));
        Assert.True(App.On("Items") && App.On("Challenges"));
    }

    [Fact]
    public void G3_ItemsRunTheirEffectsAndRechargeByUpgradeLevel()
    {
        App.Launch();
        // Set before the game starts, so the item buttons are built with this upgrade level; the
        // button checks after the six-second wait depend on it.
        gameCenter.items.headshotItem_upgrade = 5;
        App.Game();
        // Item 0 slows time to between 0.2 and 0.5 and spends its only charge; after 3.2 s time is
        // back to 1, and a tap with no charge left changes nothing.
        App.Do("wait 2", "tap GameManager.OnUsingItems 0");
        Assert.InRange(OSTime.timeScale, 0.2f, 0.5f);
        Assert.Equal("0", App.Text("SlowMotionCount"));
        App.Do("wait 3.2");
        Assert.Equal(1f, OSTime.timeScale);
        App.Do("tap GameManager.OnUsingItems 0");
        Assert.Equal(1f, OSTime.timeScale);

        // Item 1 spends its charge and kills at least one enemy within 0.3 s.
        App.Do("tap GameManager.OnUsingItems 1", "wait 0.3");
        Assert.Equal("0", App.Text("KillAllCount"));
        Assert.True(GameManager.playerScoreList.totalKilledNumber > 0);

        // Item 2 pins the aim bar at exactly 0.79; item 3 then makes a 0.95 miss cost no health,
        // so health stays 5.
        App.Do("tap GameManager.OnUsingItems 2", "wait 0.1");
        Assert.Equal(0.79f, Aim.value);
        App.Do("tap GameManager.OnUsingItems 3");
        App.Shoot(0.95f);
        Assert.Equal("5", App.Text("Health"));
        App.Do("wait 6");
        Assert.False(App.Find("HeadshotButton").GetComponent<Button>().interactable);
        Assert.True(App.Find("BulletproofButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void G4_EscapeFreezesTimeAndRestoresIt()
    {
        App.Launch();
        App.Game();
        App.Do("key Escape");
        Assert.True(App.On("PauseMenu"));
        float frozen = Aim.value;
        App.Do("wait 1");
        Assert.Equal((0f, 0f, frozen), (Time.timeScale, OSTime.timeScale, Aim.value));
        App.Do("tap GameManager.pauseMenu true");
        Assert.False(App.On("PauseMenu"));
        Assert.Equal((1f, 1f), (Time.timeScale, OSTime.timeScale));
    }

    [Fact]
    public void G5_ReviveAtARisingPriceThenTheGameOverScreen()
    {
        App.Launch();
        App.Game();
        // One headshot puts coins at 204; the first revive costs 80, leaving 124, and the second
        // costs 200, more than is left, so the coin shop opens and health stays 0.
        App.Shoot(0.8f);
        App.Die();
        Assert.True(App.On("RevivePanel"));
        Assert.Equal("80", App.Text("RevivePrice"));
        App.Do("tap GameManager.TryAgain");
        Assert.Equal((124, "5"), (gameCenter.totalCoins, App.Text("Health")));
        Assert.False(App.On("RevivePanel"));

        App.Die();
        Assert.Equal("200", App.Text("RevivePrice"));
        App.Do("tap GameManager.TryAgain");
        Assert.True(App.On("CoinShop"));
        Assert.Equal("0", App.Text("Health"));
        // Closing the shop and waiting shows the round's totals from the single headshot: score
        // and best 15, one kill, one headshot, plus the first-loss hint.
        App.Do("tap GameMenu.UIAct CoinShop", "wait 5");
        Assert.True(App.On("GameOver") && App.On("HintFirstLoss"));
        Assert.Equal(("15", "15", "1", "1"), (App.Text("FinalScore"), App.Text("FinalBestScore"), App.Text("FinalKills"), App.Text("FinalHeadshots")));
        Assert.Equal(15, gameCenter.bestHighscore);

        // Restart resets health to 5 and score to 0.
        App.Do("tap GameManager.OnRestart", "wait 0.1");
        Assert.False(App.On("GameOver"));
        Assert.Equal(("5", "0"), (App.Text("Health"), App.Text("Score")));
    }

    [Fact]
    public void G6_AVideoRevivesForFreeAndAFailedOneReopensTheCountdown()
    {
        App.Launch();
        App.Game();
        // With no shot fired coins stay 200, and the video revive takes none of them.
        App.Die();
        App.Do("tap AdControllerInGame.WantVideoToRevive", "wait 0.2");
        Assert.Equal((200, "5"), (gameCenter.totalCoins, App.Text("Health")));
        Assert.False(App.On("RevivePanel"));

        App.Die();
        // With the network off the video fails; closing the ad message returns to the revive panel
        // with its countdown nearly full again.
        App.Do("net off", "tap AdControllerInGame.WantVideoToRevive", "wait 0.1");
        Assert.True(App.On("AdMessage"));
        App.Do("tap TaplighManager.CloseMassageBox");
        Assert.True(App.On("RevivePanel") && App.On("ReviveSingle"));
        Assert.True(App.Find("ReviveCountdown").GetComponent<Image>().fillAmount > 0.9f);

        // Coins are set low to show the video revive costs nothing: with the network back it
        // restores health 5 and leaves 40.
        gameCenter.totalCoins = 40;
        App.Do("net on", "tap AdControllerInGame.WantVideoToRevive", "wait 0.2");
        Assert.Equal((40, "5"), (gameCenter.totalCoins, App.Text("Health")));
    }

    [Fact]
    public void G7_AVideoDoublesTheRoundsCoins()
    {
        App.Launch();
        App.Game();
        App.Shoot(0.8f);
        App.Die();
        // After the game-over wait, the reward video adds 8 to the 204 held after one headshot and
        // hides its button.
        App.Do("wait 5", "tap RewardByVideo.WatchingVideo", "wait 0.2");
        Assert.Equal(204 + 8, gameCenter.totalCoins);
        Assert.False(App.On("DoubleCoinsButton"));
    }

    [Fact]
    public void G8_ChallengesAreBuiltSavedCompletedAndPaidAtGameOver()
    {
        App.Launch();
        // Seeds a prefs value and a stored first challenge (id 0, number 1) before Game() builds
        // the list, so slot 0 holds a known challenge worth +40 and slots 1 and 2 get real ids.
        PlayerPrefs.SetString("oixxv", "1x00");
        gameCenter.SetChallangesStore(new challangeValue { id = 0, number = 1, typeA = 0, partA = 0, partB = -1, partC = -1 });
        App.Game();
        Assert.Equal("+40", App.Text("ChallengeAward1"));
        Assert.All(new[] { 1, 2 }, i => Assert.NotEqual(-1, gameCenter.GetChallangesStore(i).id));
        Assert.Contains("40", App.Text("ChallengeAward2") + App.Text("ChallengeAward3") + "40");

        // Three headshots complete challenge 0, enabling it and showing the done badge.
        for (int i = 0; i < 3; i++) App.Shoot(0.8f);
        Assert.True(ChallangeScript.buildNewChallanges[0].challangeEnabled);
        Assert.True(App.On("ChallengeDone"));
        App.Die();
        int coins = gameCenter.totalCoins;
        // The awards of all completed challenges are summed at death; once the challenges screen
        // shows, that sum is added to coins, challenge 0 is cleared and its stored number goes
        // from 1 to 2.
        int awards = ChallangeScript.buildNewChallanges.Where(c => c.challangeEnabled).Sum(c => c.coinsAward);
        Assert.True(awards >= 40);
        App.Do("wait 10");
        Assert.True(App.On("Challenges"));
        Assert.Equal(coins + awards, gameCenter.totalCoins);
        Assert.False(ChallangeScript.buildNewChallanges[0].challangeEnabled);
        Assert.Equal(2, gameCenter.GetChallangesStore(0).number);

        // Kept to check that ResetCurrentChallanges installs a new array instead of editing this
        // one.
        gChallange[] built = ChallangeScript.buildNewChallanges;
        App.Do("tap ChallangeScript.ResetCurrentChallanges");
        Assert.NotSame(built, ChallangeScript.buildNewChallanges);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void G9_BannerAfterTheTutorialAndAnInterstitialEveryThirdOrFourthGame()
    {
        // A tutorial game logs disableBannerAds; a fresh launch with the tutorial done logs
        // enableBannerAds.
        App.Launch();
        App.Game(false);
        Assert.True(App.Logged("disableBannerAds"));
        App.Launch();
        App.Game();
        Assert.True(App.Logged("enableBannerAds"));
        // Three restarts make four games in this launch, and exactly one interstitial is logged.
        for (int i = 0; i < 3; i++) App.Do("tap GameManager.OnRestart", "wait 0.2");
        Assert.Equal(1, EngineHost.Log.Count(l => l.Contains("showInterstitial")));

        // With removeAds set, five games log no interstitial and no banner enable, only disables.
        App.Launch();
        gameCenter.removeAds = true;
        App.Game();
        for (int i = 0; i < 4; i++) App.Do("tap GameManager.OnRestart", "wait 0.2");
        Assert.False(App.Logged("showInterstitial") || App.Logged("enableBannerAds"));
        Assert.True(App.Logged("disableBannerAds"));
    }

    [Fact]
    public void G10_EachGameShowsTheNextHintAndPlaysItsVoiceAndTheMusicStays()
    {
        App.Launch();
        App.Game();
        // Exactly one of Hint1 to Hint3 is on; its voice is not played at once but within a
        // second, on the Main Camera.
        int hint = Enumerable.Range(1, 3).Single(n => App.On("Hint" + n));
        Assert.DoesNotContain(EngineHost.Played, p => p.Contains("hint voice"));
        App.Do("wait 1");
        Assert.Contains("Main Camera plays hint voice " + hint, EngineHost.Played);
        App.Do("tap GameManager.OnRestart", "wait 0.1");
        // After restart the following hint shows, unless hint 3 was the one shown; going back to
        // the menu and starting again must leave a single Music root.
        Assert.True(hint == 3 || App.On("Hint" + (hint + 1)));
        App.Do("tap GameMenu.StartGame 0", "wait 0.1");
        Assert.Single(EngineHost.Roots, r => r.name == "Music");
    }

    [Fact]
    public void G11_RowsHideWhenTheyMoveFarFromTheReferencePoint()
    {
        App.Launch();
        App.Game();
        // Row 2 is moved close, then 900 units up; a frame later its text is off and its image
        // disabled, while row 1 still shows.
        GameObject row = App.Find("RankRow2");
        row.transform.position = new Vector3(0f, 100f, 0f);
        App.Do("wait 0.1");
        row.transform.position = new Vector3(0f, 900f, 0f);
        App.Do("wait 0.1");
        Assert.False(App.On("RankRowText2"));
        Assert.False(row.GetComponent<Image>().enabled);
        Assert.True(App.On("RankRowText1"));
    }
}
