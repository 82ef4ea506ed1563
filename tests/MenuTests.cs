/*
 * Drives the menu scene through the App harness. Each test launches the game, optionally with a
 * named prefs store. It then sends scripted input strings to App.Do, such as taps, key presses,
 * waits and network switches, and checks visible text, active objects, the engine log and saved
 * game state. PanelButton, SentPayload and RaisePurchase let the purchase tests feed a store event
 * that carries the payload the menu itself sent. Launches share state only through the prefs store
 * passed to App.Launch, so a bare App.Launch() starts from a default save of 200 coins.
 */
using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void M1_MenuOpensWithCoinsStoreNotificationSoundVersionAndBanner()
    {
        App.Launch();
        App.Do("wait 0.1");
        // A fresh launch must leave the screen at 1280x720, show 200 coins, log both store and
        // push initialization, schedule exactly one local notification and keep sound on.
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        Assert.Equal("200", App.Text("Coins"));
        Assert.True(App.Logged("SoomlaStore initialized") && App.Logged("OneSignal initialized"));
        Assert.Single(LocalNotification.Pending);
        Assert.False(AudioListener.pause);
        Assert.Equal("1.0.3", gameCenter.gameVersion);
        Assert.True(App.Logged("AdadUnityPlugin.createBannerAds"));
        // Leaving the menu and coming back must not create a second banner call or a second
        // AdadPrefab root, and the two Single asserts below catch any repeat.
        App.Do("tap GameMenu.StartGame 1", "wait 0.1", "tap GameMenu.StartGame 0", "wait 0.1");
        Assert.Single(EngineHost.Log, l => l.Contains("createBannerAds"));
        Assert.Single(EngineHost.Roots, r => r.name == "AdadPrefab");
    }

    [Fact]
    public void M2_SoundOffIsSavedAndAppliedOnTheNextStart()
    {
        // Both launches read the same prefs store, so the sound setting from the first run must be
        // applied by the second one.
        string prefs = App.NewPrefs();
        App.Launch(prefs);
        App.Do("tap GameMenu.SoundOff SoundOffIcon");
        Assert.True(AudioListener.pause);
        // Sound off both pauses the listener and sets volume to 0, while sound on is checked only
        // through pause and the icon.
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(App.On("SoundOffIcon"));
        App.Launch(prefs);
        Assert.True(AudioListener.pause);
        Assert.True(App.On("SoundOffIcon"));
        App.Do("tap GameMenu.SoundOff SoundOffIcon");
        Assert.False(AudioListener.pause);
        Assert.False(App.On("SoundOffIcon"));
    }

    [Fact]
    public void M3_EscapeTogglesTheExitPanelAndQuitEndsTheRun()
    {
        App.Launch();
        App.Do("key Escape");
        Assert.True(App.On("ExitPanel"));
        App.Do("key Escape");
        Assert.False(App.On("ExitPanel"));
        // Quit must end the run, so running the tap is expected to return false.
        Assert.False(App.Player.Run("tap GameMenu.QuitGame"));
    }

    /// <summary>
    /// Returns the first Button under the panel with the given name, and First throws if none
    /// matches, which fails the test.
    /// </summary>
    static Button PanelButton(string panel, string button)
    {
        return App.Find(panel).GetComponentsInChildren<Button>().First(b => b.name == button);
    }

    /// <summary>
    /// Takes the last space-separated token of the latest BuyItem log line, which is the payload
    /// the menu handed to the store; for example "StoreInventory.BuyItem coinspack_1 abc" gives
    /// "abc".
    /// </summary>
    static string SentPayload()
    {
        return EngineHost.Log.Last(l => l.StartsWith("StoreInventory.BuyItem")).Split(' ').Last();
    }

    /// <summary>
    /// Fires a market purchase with fixed order and token values, then waits one tick so the menu
    /// handler can update coins and panels.
    /// </summary>
    static void RaisePurchase(PurchasableVirtualItem pack, string payload)
    {
        StoreEvents.OnMarketPurchase(pack, payload, new Dictionary<string, string> { { "orderId", "GPA.1" }, { "purchaseToken", "GPA.1" } });
        App.Do("wait 0.1");
    }

    [Fact]
    public void M4_TheStoreAnswersUnpaidAndAPaidPackWithTheSentPayloadIsCredited()
    {
        App.Launch();
        App.Do("tap GameMenu.PurchaseCoins 1");
        Assert.True(App.Logged("BuyItem coinspack_1"));
        App.Do("wait 0.1");
        // The store answers unpaid, so the loading state must clear and the balance stays at 200.
        Assert.True(App.Logged("not paid"));
        Assert.False(gameCenter.purchaseItems.purchaseFinished.loading);
        Assert.Equal("200", App.Text("Coins"));

        // Coins move only when the event carries the payload the menu sent: 200 plus the pack's
        // 4000 gives 4200, and the purchase also sets removeAds.
        RaisePurchase(MuffinRushAssets.TENMUFF_PACK, SentPayload());
        Assert.Equal("4200", App.Text("Coins"));
        Assert.True(gameCenter.removeAds);
        Assert.True(App.On("PurchaseFinished"));
        Assert.Equal("4000", App.Text("PurchasedCoins"));
    }

    [Fact]
    public void M4_OtherPayloadsAndNoInternetBuyNothing()
    {
        App.Launch();
        // An event whose payload the menu never sent is ignored, so neither the balance nor the ad
        // flag changes.
        RaisePurchase(MuffinRushAssets.FIFTYMUFF_PACK, "billgames999");
        Assert.Equal("200", App.Text("Coins"));
        Assert.False(gameCenter.removeAds);
        // With the network off, tapping a pack never reaches the store.
        App.Do("net off", "tap GameMenu.PurchaseCoins 3");
        Assert.False(App.Logged("BuyItem"));
    }

    [Fact]
    public void M5_TelegramPaysOnceAndOnlyForItsButton()
    {
        App.Launch();
        // Button index 2 pays nothing, so coins stay at 200.
        App.Do("tap GameMenu.LaunchTelegram 2", "wait 0.5");
        Assert.Equal("200", App.Text("Coins"));
        // Two taps on index 1 pay only once, 200 + 150 = 350, and the reward panel is closed
        // afterwards.
        App.Do("tap GameMenu.LaunchTelegram 1", "wait 0.5", "tap GameMenu.LaunchTelegram 1", "wait 0.5");
        Assert.True(App.Logged("OpenURL https://telegram.me/prilafen"));
        Assert.Equal("350", App.Text("Coins"));
        Assert.False(App.On("TelegramReward"));
    }

    [Fact]
    public void M6_RateStorePageAndMailOpenTheirTargetsOnlyOnline()
    {
        App.Launch();
        // While offline, the rate, store-page and mail buttons open nothing.
        App.Do("net off", "tap GameMenu.LaunchRate", "tap GameMenu.LaunchApp", "tap GameMenu.MailTo");
        Assert.False(App.Logged("startActivity") || App.Logged("mailto"));
        App.Do("net on", "tap GameMenu.LaunchRate");
        // Once online, rating opens this package's details page through an Android intent and sets
        // leHelper3 to 1.
        Assert.True(App.Logged("startActivity(android.content.Intent{action=android.content.Intent.ACTION_EDIT, data=android.net.Uri.parse(bazaar://details?id=" + OSAndroidPlugin.AndroidClass.appPackageName + "), package=com.farsitel.bazaar})"));
        Assert.Equal(1, PlayerPrefs.GetInt("leHelper3"));
        // ChancelRate sets leHelper3 back to 0 and leHelper2 to 2.
        App.Do("tap GameMenu.ChancelRate");
        Assert.Equal((0, 2), (PlayerPrefs.GetInt("leHelper3"), PlayerPrefs.GetInt("leHelper2")));
        App.Do("tap GameMenu.LaunchApp", "tap GameMenu.MailTo");
        // The rate intent and the store page make two startActivity calls, while mail goes through
        // OpenURL.
        Assert.Equal(2, EngineHost.Log.Count(l => l.Contains("startActivity")));
        Assert.True(App.Logged("OpenURL mailto:"));
    }

    [Fact]
    public void M7_EasterEggNeedsEachNameThreeTimesInOrder()
    {
        App.Launch();
        // Taps out of order must not unlock the egg: name_2 comes before name_1 here, and name_3
        // follows only name_1.
        App.Do("tap GameMenu.GetSaz name_2", "tap GameMenu.GetSaz name_1", "tap GameMenu.GetSaz name_1", "tap GameMenu.GetSaz name_1");
        App.Do("tap GameMenu.GetSaz name_3", "tap GameMenu.GetSaz name_3", "tap GameMenu.GetSaz name_3");
        Assert.False(App.On("Saz"));
        // Three taps on each name, in the order name_1, name_2, name_3, show Saz.
        foreach (string name in new[] { "name_1", "name_2", "name_3" })
            App.Do("tap GameMenu.GetSaz " + name, "tap GameMenu.GetSaz " + name, "tap GameMenu.GetSaz " + name);
        Assert.True(App.On("Saz"));
    }

    [Fact]
    public void M8_ItemsAreBoughtAndUpgradedForCoinsOrOpenTheCoinShop()
    {
        App.Launch();
        // Buying this item costs 100, so 200 coins become 100 and the slow-motion count goes from
        // 1 to 2.
        App.Do("tap GameMenu.UIAct UpgradeShop", "tap Item2/UpgradeMenu.BuyNewItems");
        Assert.Equal(("100", "2"), (App.Text("Coins"), App.Find("Item2").GetComponentsInChildren<Text>().First(t => t.name == "ItemCount").text));
        Assert.Equal(2, gameCenter.items.slowMotionItem);
        // The remaining 100 coins can't pay for the upgrade, so the coin shop opens and the
        // upgrade level stays at 0.
        App.Do("tap Item2/UpgradeMenu.StartNewItemsUpgrade");
        Assert.True(App.On("CoinShop"));
        Assert.Equal(0, gameCenter.items.slowMotionItem_upgrade);

        // With plenty of coins and the shop closed, six upgrade taps stop at the cap of 5 and show
        // UpgradeDone.
        gameCenter.totalCoins = 100000;
        App.Find("CoinShop").SetActive(false);
        for (int i = 0; i < 6; i++) App.Do("tap Item3/UpgradeMenu.StartNewItemsUpgrade");
        Assert.Equal(5, gameCenter.items.headshotItem_upgrade);
        Assert.False(App.On("CoinShop"));
        Assert.True(PanelButton("Item3", "UpgradeDone").gameObject.activeSelf);

        // Item counts cap at 999, so buying from 998 reaches 999 and disables the buy button.
        gameCenter.items.killTotalEnemies = 998;
        App.Do("tap Item1/UpgradeMenu.BuyNewItems");
        Assert.Equal(999, gameCenter.items.killTotalEnemies);
        Assert.False(PanelButton("Item1", "BuyButton").interactable);
    }

    [Fact]
    public void M9_RiflesAreUnlockedUpgradedAndSelected()
    {
        App.Launch();
        // Without enough coins, unlocking opens the coin shop, and -1 marks the gun as still
        // locked.
        App.Do("tap GameMenu.UIAct UpgradeShop", "tap Rifle2/UpgradeMenu.UnlockGun");
        Assert.True(App.On("CoinShop"));
        Assert.Equal(-1, gameCenter.guns.sniperSV98);

        gameCenter.totalCoins = 100000;
        // Unlocking costs 1500 and sets the level to 0, then six upgrade taps stop at level 5.
        App.Do("tap Rifle2/UpgradeMenu.UnlockGun");
        Assert.Equal(0, gameCenter.guns.sniperSV98);
        Assert.Equal(100000 - 1500, gameCenter.totalCoins);
        for (int i = 0; i < 6; i++) App.Do("tap Rifle2/UpgradeMenu.StartNewUpgrade");
        Assert.Equal(5, gameCenter.guns.sniperSV98);
        // Selecting records the rifle's index and disables only that rifle's own select button.
        App.Do("tap Rifle2/UpgradeMenu.SelectGun");
        Assert.Equal(2, gameCenter.guns.sniperSelect);
        Assert.False(PanelButton("Rifle2", "SelectButton").interactable);
        Assert.True(PanelButton("Rifle1", "SelectButton").interactable);

        App.Do("tap Rifle6/UpgradeMenu.UnlockGun", "tap Rifle6/UpgradeMenu.SelectGun");
        // Relaunching from the current prefs file must keep Rifle6 selected, and the game scene
        // must show its name.
        App.Launch(PlayerPrefs.FilePath);
        App.Do("tap GameMenu.UIAct UpgradeShop");
        Assert.False(PanelButton("Rifle6", "SelectButton").interactable);
        App.Game();
        Assert.Equal("New 02", App.Text("RifleName"));
    }

    [Fact]
    public void M10_AVideoPays300ThenCountsDownAndNeedsTheInternet()
    {
        App.Launch();
        // The first video pays 300 (200 becomes 500) and starts an mm:ss countdown, and a second
        // tap during the countdown pays nothing.
        App.Do("tap AdControllerInMenu.WathchVideo", "wait 0.2");
        Assert.Equal(500, gameCenter.totalCoins);
        Assert.Matches(@"^\d\d:\d\d$", App.Text("VideoTimer"));
        App.Do("tap AdControllerInMenu.WathchVideo", "wait 0.2");
        Assert.Equal(500, gameCenter.totalCoins);

        App.Launch();
        // On a fresh launch with no network, the video pays nothing, the timer shows the +300
        // label and an ad message appears.
        App.Do("net off", "tap AdControllerInMenu.WathchVideo", "wait 0.2");
        Assert.Equal(200, gameCenter.totalCoins);
        Assert.Equal("+300", App.Text("VideoTimer"));
        Assert.True(App.On("AdMessage"));
    }

    [Fact]
    public void M11_WithNoBestScoreTheLeaderboardOnlyShowsTheNotice()
    {
        App.Launch();
        // With no best score, only the notice appears and the name keyboard is never opened.
        App.Do("tap GameMenu.UIAct Leaderboard", "wait 0.2");
        Assert.True(App.On("NoScoreNotice"));
        Assert.False(App.Logged("TouchScreenKeyboard.Open"));
    }

    [Fact]
    public void M12_StartGameLoadsTheGameSceneAndUIActTogglesAPanel()
    {
        App.Launch();
        App.Do("tap GameMenu.UIAct CoinShop");
        Assert.True(App.On("CoinShop"));
        // A second UIAct tap closes the panel, and starting the game loads level 1, creates
        // GameManager and leaves no Canvas root behind.
        App.Do("tap GameMenu.UIAct CoinShop", "tap GameMenu.StartGame 1", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(GameManager.Instance);
        Assert.DoesNotContain(EngineHost.Roots, r => r.name == "Canvas");
    }
}
