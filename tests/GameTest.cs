using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Resets the saved state and the static hooks, and plays through the start's scene.</summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Consts._onPlayScreen = Consts._watchAd = false;
        Engine.quit = false;
        GameEndUIControl._createUser = GameEndUIControl._postScore = null;
        watchAd._showEndScreen = watchAd._showLoadingScreen = LoadingScreen._showEndScreen = null;
        Timer._resumeGame = ChartboostAdListener._get2Lifes = ChartboostAdListener._adCancle = null;
        Console.SetOut(output);
    }

    public void Dispose() { Chartboost.Close(); }

    protected string Out { get { return output.ToString(); } }

    protected static bool Shown(string name) { return Scene.Find(name) != null; }

    protected static void Tap(string name, bool twice = false) { Assert.True(Scene.Tap(name, twice), name + " is not shown"); }

    protected static string Text(string name)
    {
        var control = Engine.objects.First(o => o.name == name).GetComponent<dfControl>();
        return control is dfLabel ? ((dfLabel)control).Text : ((dfButton)control).Text;
    }

    protected static string Lives()
    {
        return string.Concat(Engine.objects.Where(o => o.name == "heart").Select(o => o.activeSelf ? "o" : "."));
    }

    /// <summary>Loads the game with the tutorial done and waits for the first question.</summary>
    protected static void Play()
    {
        PlayerPrefs.SetInt("playingFirstTime", 1);
        Scene.Load(Scene.GAME);
        Tap("playButton");
        Engine.Wait(1.1f);
    }

    /// <summary>The spoken number (the one not shown) is right, unless the red sprite turns the rule round.</summary>
    protected static string Right()
    {
        bool firstIsShown = Text("Button_1") == Text("questionLabel");
        return firstIsShown == Shown("redSprite") ? "Button_1" : "Button_2";
    }

    protected static string Wrong() { return Right() == "Button_1" ? "Button_2" : "Button_1"; }

    protected static void Answer(string button)
    {
        Tap(button);
        Engine.Wait(0.3f);
    }

    protected static void LoseAllLives()
    {
        while (!Shown("WatchAd") && !Shown("GameEnd")) Answer(Wrong());
    }

    /// <summary>Ends the game with one right answer and declines the ad.</summary>
    protected static void ReachEndScreen()
    {
        Answer(Right());
        LoseAllLives();
        Tap("noThanksButton");
    }

    /// <summary>The round length, read off the progress fill over half a second.</summary>
    protected static float RoundTime()
    {
        var fill = Engine.objects.First(o => o.name == "progressBarFill").GetComponent<dfSlicedSprite>();
        float before = fill.FillAmount;
        Engine.Wait(0.5f);
        return 0.5f / (before - fill.FillAmount);
    }
}
