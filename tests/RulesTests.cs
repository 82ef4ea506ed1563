/*
 * Covers standalone rules: filtering of leaderboard names, the StrConvert encoding used for saved
 * values, and gameCenter's tables for upgrades, rounding and coin packs.
 */
using GameSecurity;
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void LeaderboardNamesLoseSeparatorsAndBannedWordsAndAreCutTo25()
    {
        App.Launch(build: false);
        GameObject panel = new GameObject("Board");
        // Unity runs no Awake for a component added to an inactive object, so the filter can be
        // called on its own.
        panel.SetActive(false);
        LeaderboardScript board = panel.AddComponent<LeaderboardScript>();
        // Mode 0 removes the |, * and ~ characters and newlines but keeps spaces, while mode 1
        // also removes spaces.
        Assert.Equal("Ali Reza", board.FilterUsernameForRegestery(0, "Ali|||** Re~~za\n", 25));
        Assert.Equal("AliReza", board.FilterUsernameForRegestery(1, "Ali Reza", 25));
        // A banned word is cut out of the name, and the result is trimmed to the given length, so
        // 40 characters become 25.
        Assert.Equal("y bob", board.FilterUsernameForRegestery(0, "Sexy Bob", 25));
        Assert.Equal(25, board.FilterUsernameForRegestery(0, new string('a', 40), 25).Length);
    }

    [Fact]
    public void SavedTextRoundTripsAndMalformedTextReadsAsZero()
    {
        App.Launch(build: false);
        StrConvert convert = new StrConvert();
        // Numbers, pipe-joined lists and Persian text must all come back unchanged from Encrypt
        // and Decrypt.
        foreach (string text in new[] { "7", "12345", "1|0|1|0|2|5|-1|40", "تیرانداز" })
            Assert.Equal(text, convert.Decrypt(convert.Encrypt(text)));
        // DecryptToInt gives 0 both for input that won't decode and for encoded text that is not a
        // number.
        Assert.Equal(0, convert.DecryptToInt("%%"));
        Assert.Equal(0, convert.DecryptToInt(convert.Encrypt("abc")));
    }

    [Fact]
    public void UpgradeLevelsAndRoundingFollowTheirTables()
    {
        Assert.Equal(70, gameCenter.GetUpgradeLevel(4, 2f, 10, 5));
        Assert.Equal(3, gameCenter.GetUpgradeLevel(1, 15f, 0, 1) + 1);
        // Values under 10 stay as they are, and larger ones round down: 57 to 50, 345 to 340, 1234
        // to 1200.
        Assert.Equal(new[] { 7, 50, 340, 1200 }, new[] { gameCenter.getRoundAuto(7), gameCenter.getRoundAuto(57), gameCenter.getRoundAuto(345), gameCenter.getRoundAuto(1234) });
        Assert.Equal(30000, gameCenter.purchaseItems.getCoinsItems("coinspack_3"));
        // Coin packs map to coin amounts, while a product that is not a coin pack, such as no_ads,
        // gives 0.
        Assert.Equal(0, gameCenter.purchaseItems.getCoinsItems("no_ads"));
    }
}
