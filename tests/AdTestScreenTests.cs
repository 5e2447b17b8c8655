/*
 * Drives the ad test scene through its immediate-mode buttons. Load sets the fake screen size
 * before loading a level, so layout reads the new size. Press looks up the rectangle drawn for an
 * exact caption and points at its centre. The tests check which Chartboost ad ends up on screen,
 * scene cycling, the landscape button row and the Escape key.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AdTestScreenTests : GameTest
{
    static void Load(string level, int width = 640, int height = 960)
    {
        Screen.width = width;
        Screen.height = height;
        Scene.Load(level);
    }

    static void Press(string text)
    {
        // First throws when no button was drawn with exactly this caption, and the caption
        // includes its line breaks.
        var rect = GUI.drawn.First(b => b.Value == text).Key;
        Engine.Point(rect.x + rect.width / 2, rect.y + rect.height / 2);
    }

    [Theory]
    [InlineData("Load Interstitial\nAnd Show", "Load Interstitial\nAnd Hide", "Show Interstitial", "Interstitial at Default")]
    [InlineData("Load Interstitial\n(Location) And Show", "Load Interstitial\n(Location) And Hide", "Show Interstitial\n(Location)", "Interstitial at TEST_LOCATION")]
    [InlineData("Load MoreApps\nAnd Show", "Load MoreApps\nAnd Hide", "Show MoreApps", "MoreApps at Default")]
    [InlineData("Load RewardedVideo\nAnd Show", "Load RewardedVideo\nAnd Hide", "Show RewardedVideo", "RewardedVideo at Default")]
    public void LoadAndShowShowsAtOnce_LoadAndHideWaitsForShow(string loadAndShow, string loadAndHide, string show, string ad)
    {
        Load("SampleScene");

        Press(loadAndShow);
        Assert.Equal(ad, Chartboost.OnScreen);
        // The ad is closed first, so the null below can only mean that load-and-hide did not show
        // anything.
        Chartboost.Close();
        Press(loadAndHide);
        Assert.Null(Chartboost.OnScreen);
        Press(show);
        Assert.Equal(ad, Chartboost.OnScreen);
    }

    [Fact]
    public void LoadNextScene_CyclesTheThreeScenesWhateverTheCase_AndLeavesAnyOtherScene()
    {
        // The lower-case name is on purpose: the cycle must start from it as from "SampleScene".
        Load("samplescene");
        foreach (var next in new[] { "SampleSceneNext1", "SampleSceneNext2", "SampleScene" })
        {
            Press("Load Next Scene");
            Assert.Equal(next, Application.loadedLevelName);
        }

        Load("OtherScene");
        Press("Load Next Scene");
        Assert.Equal("OtherScene", Application.loadedLevelName);
    }

    [Fact]
    public void ThreeButtonsFitAcrossTheShorterSide_BackQuits()
    {
        Load("SampleScene", 960, 640);

        // Landscape 960 by 640 puts the row at y 100 as three 200-wide buttons at x 10, 220 and
        // 430, with 10 between each, ending at 630 within the shorter side of 640.
        var row = GUI.drawn.Where(b => b.Key.y == 100).Select(b => b.Key).ToList();
        Assert.Equal(new[] { 10f, 220f, 430f }, row.Select(r => r.x));
        Assert.All(row, r => Assert.Equal(200f, r.width));
        Engine.Press(KeyCode.Escape);
        Assert.True(Engine.quit);
    }
}
