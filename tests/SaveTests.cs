/*
 * Tests the saved state behind gameCenter. The coin balance, item counts, gun levels and challenge
 * records are kept as StrConvert-encoded PlayerPrefs strings and read back through properties that
 * clamp or cap the values. Each test starts from a default save with 200 coins, one slow-motion
 * item and SV98 at -1.
 */
using GameSecurity;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void CoinBalanceIsTheSmallestOfThreeEncodedCopies()
    {
        App.Launch(build: false);
        Assert.Equal(200, gameCenter.totalCoins);
        gameCenter.totalCoins = 500;
        // The stored string is encoded and never holds the plain number.
        Assert.NotEqual("500", PlayerPrefs.GetString("coins"));
        // Raising only the xia copy doesn't raise the balance, because the read takes the smallest
        // copy: min(500, 900000, 500) = 500.
        PlayerPrefs.SetString("xia", new StrConvert().Encrypt("900000"));
        Assert.Equal(500, gameCenter.totalCoins);
        // Negative writes become 0, and a copy that won't decode reads as 0, which then becomes
        // the balance.
        gameCenter.totalCoins = -40;
        Assert.Equal(0, gameCenter.totalCoins);
        PlayerPrefs.SetString("coins", "not encoded");
        Assert.Equal(0, gameCenter.totalCoins);
    }

    [Fact]
    public void ItemCountsAreCappedOnReadAndClampedOnWrite()
    {
        App.Launch(build: false);
        Assert.Equal(1, gameCenter.items.slowMotionItem);
        // Writes clamp at 0 and reads cap at 999, so an encoded 5000 reads as 999; upgrade levels
        // cap at 5.
        gameCenter.items.slowMotionItem = -3;
        Assert.Equal(0, gameCenter.items.slowMotionItem);
        PlayerPrefs.SetString("itemB", new StrConvert().Encrypt("5000"));
        Assert.Equal(999, gameCenter.items.slowMotionItem);
        gameCenter.items.headshotItem_upgrade = 9;
        Assert.Equal(5, gameCenter.items.headshotItem_upgrade);
        Assert.Equal(-1, gameCenter.guns.sniperSV98);
    }

    [Fact]
    public void StoredChallengeReadsBackAndAClearedOneReadsAsMissing()
    {
        App.Launch(build: false);
        challangeValue stored = new challangeValue { id = 2, number = 4, typeA = 1, typeB = 0, typeC = 1, partA = 3, partB = 13, partC = 6, totalCoinsAward = 75 };
        gameCenter.SetChallangesStore(stored);
        challangeValue read = gameCenter.GetChallangesStore(2);
        Assert.Equal((2, 4, 1, 0, 1, 3, 13, 6, 75), (read.id, read.number, read.typeA, read.typeB, read.typeC, read.partA, read.partB, read.partC, read.totalCoinsAward));
        // A slot that was never written reads back with id -1.
        Assert.Equal(-1, gameCenter.GetChallangesStore(0).id);
        // Slot 2 is read first, and the write with id -1 that follows leaves slot 2 reading as
        // missing, so this order is part of what the test checks.
        gameCenter.GetChallangesStore(2);
        gameCenter.SetChallangesStore(new challangeValue { id = -1 });
        Assert.Equal(-1, gameCenter.GetChallangesStore(2).id);
    }
}
