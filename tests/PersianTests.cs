/*
 * Checks the Persian text pipeline. PersianText and PersianTextRealTime pass their input to the
 * shaping code during a frame, while OSBPersianType.Text is called directly to test joining,
 * ligatures, per-line reversal, the order of digits and Latin runs, and null or empty input.
 * Expected values are written as presentation-form code points.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityPersian;
using Xunit;

public class PersianTests
{
    const string Book = "\uFE8F\uFE8E\uFE98\uFB90"; // کتاب, reshaped and reversed

    [Fact]
    public void PersianTextShowsTheReshapedTextAfterAFrame()
    {
        App.Launch(build: false);
        PersianText label = new GameObject("Title").AddComponent<PersianText>();
        label.arabicType = "کتاب";
        // Shaping happens during a frame, so one Step is needed before the result can be read.
        EngineHost.Step();
        Assert.Equal(Book, label.get_persianType);
    }

    [Fact]
    public void PersianTextRealTimeWritesItsTextOnceWhenTicked()
    {
        App.Launch(build: false);
        GameObject g = new GameObject("Message");
        Text text = g.AddComponent<Text>();
        PersianTextRealTime persian = g.AddComponent<PersianTextRealTime>();
        persian.text = "کتاب";
        // updateText is a one-shot flag: the tick writes the shaped text and clears the flag, so
        // the later change to text is never shown.
        persian.updateText = true;
        EngineHost.Step();
        Assert.Equal(Book, text.text);
        Assert.False(persian.updateText);
        persian.text = "سلام";
        EngineHost.Step();
        Assert.Equal(Book, text.text);
    }

    [Fact]
    public void LettersJoinUntilARightJoiningLetterAndLamAlefIsOneLigature()
    {
        // A single space separates two shaped words, and each word's letters appear in reversed
        // order.
        Assert.Equal("\uFE8E\uFE91\uFE8E\uFE91", OSBPersianType.Text("بابا"));
        Assert.Equal("\uFEE1\uFEFC\uFEB3", OSBPersianType.Text("سلام"));
        Assert.Equal("\uFEFB", OSBPersianType.Text("لا"));
        Assert.Equal("\uFE8F \uFB56", OSBPersianType.Text("پ ب"));
    }

    [Fact]
    public void LinesReverseOnTheirOwnAndKeepNumbersAndLatinInOrder()
    {
        Assert.Equal("\uFEAE\uFBFF\uFE97 25 \uFEAD\uFE8E\uFE91", OSBPersianType.Text("بار 25 تیر"));
        Assert.Equal("Ali Reza \uFEE1\uFE8E\uFEE7", OSBPersianType.Text("نام Ali Reza"));
        // Lines are reversed one at a time around the newline, null gives null and empty gives
        // empty.
        Assert.Equal("\uFE8F\n\uFB56", OSBPersianType.Text("ب\nپ"));
        Assert.Null(OSBPersianType.Text(null));
        Assert.Equal("", OSBPersianType.Text(""));
    }
}
