/*
 * Plays the game scene end to end through GameTest's helpers: it taps named controls, advances
 * simulated time with Engine.Wait, and reads labels, heart sprites, PlayerPrefs, console output
 * and static fields. Each test starts from the state the GameTest constructor resets, so
 * PlayerPrefs set before a scene loads are what the game reads on load. Round timing runs in
 * seconds, and the short waits after taps let transitions and the next question arrive before the
 * next check.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
    [Fact]
    public void Menu_LoadsTheSavedStateAndOpensAndClosesItsPanels()
    {
        // These prefs are set before the scene loads, so they become the loaded state: high score
        // 70, which is also logged, and a name already set.
        PlayerPrefs.SetInt("highScore", 70);
        PlayerPrefs.SetInt("setName", 1);
        Scene.Load(Scene.GAME);

        Assert.True(Shown("MainMenu"));
        Assert.Equal(70, Consts._highScore);
        Assert.True(Consts._setUserName);
        // Prefs were cleared and "playingFirstTime" is unset here, so the game treats this as a
        // first play.
        Assert.True(Consts._isPlayingFirstTime);
        Assert.Contains("user score : 70", Out);
        Tap("leaderboardButton");
        Assert.True(Shown("Leaderboard"));
        Tap("closeButton");
        Assert.False(Shown("Leaderboard"));
        Tap("settingsButton");
        Assert.True(Shown("Settings"));
        Tap("settingsCloseButton");
        Assert.False(Shown("Settings"));
    }

    [Fact]
    public void FirstPlay_ShowsTutorialAndNameWithNoRound_FinishingTheTutorialStartsTheGame()
    {
        Scene.Load(Scene.GAME);
        Tap("playButton");
        // The wait is longer than the 1.1 seconds Play allows, yet the question stays empty while
        // the tutorial is open.
        Engine.Wait(2);

        Assert.True(Shown("Tutorial"));
        Assert.True(Shown("EnterName"));
        Assert.Equal("", Text("questionLabel"));
        Tap("tutorialDoneButton");
        Engine.Wait(1.1f);
        Assert.False(Shown("Tutorial"));
        Assert.NotEqual("", Text("questionLabel"));
    }

    [Fact]
    public void Rounds_ShowOneNumberAndSpeakTheOther_RightScoresWrongAndTimeoutCostALife()
    {
        Play();

        // The spoken number is whichever button does not match the shown question label.
        string spoken = Text("Button_1") == Text("questionLabel") ? Text("Button_2") : Text("Button_1");
        Assert.NotEqual(Text("Button_1"), Text("Button_2"));
        Assert.Contains("plays number " + spoken, Out);
        Answer(Right());
        Assert.Equal("10", Text("scoreValueLabel"));
        // One wrong answer puts out the last of the five hearts, giving "oooo.".
        Answer(Wrong());
        Assert.Equal("oooo.", Lives());
        // The timeout lands between 9.8 and 10 seconds after Answer returns, and it costs a second
        // heart.
        Engine.Wait(9.8f);
        Assert.Equal("oooo.", Lives());
        Engine.Wait(0.2f);
        Assert.Equal("ooo..", Lives());
        // The 0.3 seconds let the next round start; a double tap still scores once, taking 10 to
        // 20.
        Engine.Wait(0.3f);
        Tap(Right(), twice: true);
        Assert.Equal("20", Text("scoreValueLabel"));
    }

    [Fact]
    public void Streak_EveryThreeRightInARowRaisesTheMultiplierAndShortensTheRoundToItsFloor()
    {
        Play();
        // The first round lasts about 10 seconds, checked to one decimal place.
        Assert.Equal(10, RoundTime(), 1);

        // A wrong answer resets the streak: R R W R R raises nothing.
        Answer(Right());
        Answer(Right());
        Answer(Wrong());
        Answer(Right());
        Answer(Right());
        // Trace: two rights give 20, the wrong adds nothing and ends the streak, and two more
        // rights give 40.
        Assert.Equal("40", Text("scoreValueLabel"));

        var steps = new[] { 7.5f, 5f, 2.5f, 1.5f, 1.5f };
        int score = 40;
        // The streak is at two, so the first pass needs one right (i starts at 2): 50, round 7.5
        // s. Then +60 = 110 at 5 s, +90 = 200 at 2.5 s, +120 = 320 at 1.5 s, and +150 = 470, still
        // 1.5 s as the floor.
        for (int multiplier = 1; multiplier <= steps.Length; multiplier++)
        {
            for (int i = multiplier == 1 ? 2 : 0; i < 3; i++)
            {
                Answer(Right());
                score += multiplier * 10;
            }
            Assert.Equal(score.ToString(), Text("scoreValueLabel"));
            Assert.Equal(steps[multiplier - 1], RoundTime(), 1);
        }
    }

    [Fact]
    public void MenuButton_GoesBackToTheMenuAndResetsTheGame()
    {
        Play();
        Answer(Right());
        Answer(Wrong());

        // Trace after one right and one wrong: the menu is back, the score is reset from 10 to 0,
        // and the lost heart is restored.
        Tap("MenuButton");
        Engine.Wait(0.3f);
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("PlayScreen"));
        Assert.False(Consts._onPlayScreen);
        Assert.Equal("0", Text("scoreValueLabel"));
        Assert.Equal("ooooo", Lives());
    }

    [Fact]
    public void GameOver_SavesTheHighScoreAndOffersTheAd_DecliningShowsTheEndScreenWithTheScore()
    {
        Play();
        Answer(Right());
        // One right answer means the saved high score is 10 when the lives run out.
        LoseAllLives();

        Assert.Equal(".....", Lives());
        Assert.Equal(10, PlayerPrefs.GetInt("highScore"));
        Assert.True(Shown("WatchAd"));
        Tap("noThanksButton");
        Assert.False(Shown("WatchAd"));
        Assert.True(Shown("GameEnd"));
        Assert.Equal("10", Text("scoreLabel"));
    }

    [Fact]
    public void WatchingTheVideo_ResumesWithTwoLivesAndTheSameScore_AndTheOfferComesOncePerGame()
    {
        Play();
        Answer(Right());
        LoseAllLives();
        // Watching shows the loading panel and requests the rewarded video.
        Tap("watchButton");

        Assert.True(Shown("Loading"));
        Assert.Equal("RewardedVideo at Default", Chartboost.OnScreen);
        // The video ends, then one frame hides the loading panel, then a 3-second timer runs. Play
        // resumes with two hearts and the score of 10 kept.
        Chartboost.Finish();
        Engine.Frame();
        Assert.False(Shown("Loading"));
        Assert.True(Shown("Timer"));
        Engine.Wait(3.1f);
        Assert.False(Shown("Timer"));
        Assert.Equal("oo...", Lives());
        Engine.Wait(1.1f);
        Assert.NotEqual("", Text("questionLabel"));
        Assert.Equal("10", Text("scoreValueLabel"));

        // The second game over goes straight to the end screen, because the video is offered once
        // per game.
        LoseAllLives();
        Engine.Wait(1.1f);
        Assert.False(Shown("WatchAd"));
        Assert.True(Shown("GameEnd"));
    }

    [Theory]
    [InlineData("closed")]
    [InlineData("failed")]
    [InlineData("too long")]
    public void TheVideoClosedEarlyFailedOrLoadingTooLong_ShowsTheEndScreen(string how)
    {
        // A high score of 100 is set above anything this game reaches, since it has no right
        // answers.
        PlayerPrefs.SetInt("highScore", 100);
        Play();
        LoseAllLives();
        // The listener is switched off while that video is shown and closed, so the game does not
        // react to that close.
        if (how == "failed")
        {
            // The cached video is used up elsewhere, so none is ready.
            var listener = Scene.Find("AdListener");
            listener.SetActive(false);
            ChartboostAd.Instance().ShowRewardedVideoAd();
            Chartboost.Close();
            listener.SetActive(true);
        }
        Tap("watchButton");
        if (how == "closed") Chartboost.Close();

        // 1.1 seconds is enough for a close or a failure, but a load counts as too long only
        // somewhere between 1.1 and 5.1 seconds.
        Engine.Wait(how == "too long" ? 5.1f : 1.1f);
        Assert.True(Shown("GameEnd"));
        // Only the timeout hides the loading panel; after a close or a failure it stays shown
        // under the end screen.
        Assert.Equal(how == "too long", !Shown("Loading"));
        Assert.False(Shown("Timer"));
        // The video closed after the end screen is shown ends the game again: the lower score keeps the high score.
        Chartboost.Close();
        Assert.Equal(100, Consts._highScore);
    }

    [Fact]
    public void EndScreen_SharesTheHighScore_PlayAgainStartsAFreshGame_CloseGoesToTheMenu()
    {
        Play();
        // This leaves the end screen open with a score and high score of 10.
        ReachEndScreen();

        Tap("shareSMSButton");
        Tap("shareEmailButton");
        Assert.Contains("SMS composer: My high score is 10.", Out);
        Assert.Contains("e-mail composer: My high score / My high score is 10.", Out);
        Tap("playAgainButton");
        // The 1.2 seconds cover the restart and the first question of the new game.
        Engine.Wait(1.2f);
        Assert.False(Shown("GameEnd"));
        Assert.Equal("0", Text("scoreValueLabel"));
        Assert.Equal("ooooo", Lives());
        Assert.NotEqual("", Text("questionLabel"));

        LoseAllLives();
        Tap("noThanksButton");
        Tap("closeButton");
        Assert.False(Shown("GameEnd"));
        Assert.False(Shown("PlayScreen"));
        Assert.True(Shown("MainMenu"));
    }

    [Fact]
    public void PostScore_AsksForAName_RefusesAnEmptyOne_ThenCreatesTheUser_ThenPostsTheHighScore()
    {
        Play();
        ReachEndScreen();

        Tap("postFacebookButton");
        Assert.True(Shown("EnterName"));
        // A single space counts as an empty name, so the prompt stays open.
        Scene.Type(" ");
        Tap("okNameButton");
        Assert.True(Shown("EnterName"));
        Scene.Type("Ann");
        Tap("okNameButton");
        Assert.False(Shown("EnterName"));
        Assert.Equal("Ann", PlayerPrefs.GetString("UserName"));
        Assert.Equal(1, PlayerPrefs.GetInt("setName"));

        // The first post after naming only creates the user: it stores userID and sets
        // postingFirstTime without posting a score. The next tap posts 10.
        Tap("postFacebookButton");
        string userID = PlayerPrefs.GetString("userID");
        Assert.NotEqual("", userID);
        Assert.Equal(1, PlayerPrefs.GetInt("postingFirstTime"));
        Assert.False(FB.scores.ContainsKey(userID));
        Tap("postFacebookButton");
        Assert.Equal(10, FB.scores[userID]);
        Assert.Equal(10, FBUser._fbUserHighScore);
    }

    [Fact]
    public void PostScore_BelowTheSavedHighScore_PostsNothingAndKeepsIt()
    {
        // These prefs describe a named user who has already posted, with a high score of 100,
        // above this game's 10.
        PlayerPrefs.SetInt("highScore", 100);
        PlayerPrefs.SetInt("setName", 1);
        PlayerPrefs.SetInt("postingFirstTime", 1);
        PlayerPrefs.SetString("userID", "lower");
        Play();
        ReachEndScreen();

        Tap("postFacebookButton");
        Assert.Equal(100, Consts._highScore);
        Assert.Equal(100, PlayerPrefs.GetInt("highScore"));
        Assert.False(FB.scores.ContainsKey("lower"));
    }

    [Fact]
    public void BackKey_FromPlayOrTheLeaderboardGoesToTheMenu_ElsewhereQuits()
    {
        Play();
        // Escape during play goes to the menu. From the leaderboard it also only goes back, and a
        // third press, on the menu, quits.
        Engine.Press(KeyCode.Escape);
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("PlayScreen"));

        Tap("leaderboardButton");
        Engine.Press(KeyCode.Escape);
        Assert.False(Engine.quit);
        Assert.False(Consts._onPlayScreen);
        Engine.Press(KeyCode.Escape);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PauseAndResume_TurnTheOpenEndScreenOffAndOnAgain()
    {
        Play();
        ReachEndScreen();

        // Pausing leaves the end screen shown. Resuming hides it at once, and it comes back within
        // 0.2 seconds.
        Engine.Pause(true);
        Assert.True(Shown("GameEnd"));
        Engine.Pause(false);
        Assert.False(Shown("GameEnd"));
        Engine.Wait(0.2f);
        Assert.True(Shown("GameEnd"));
    }

    [Fact]
    public void RatingsList_EachEntryIsLogged()
    {
        Scene.Load(Scene.GAME);
        // The handler is called directly with two entries, and each is expected in the log as
        // "name : score".
        Scene.Find("MainMenu").GetComponent<MainMenuControl>().OnRatingsListReceived(
            new List<ScoreEntry> { new ScoreEntry("Ann", 30), new ScoreEntry("Bob", 20) });

        Assert.Contains("Ann : 30", Out);
        Assert.Contains("Bob : 20", Out);
    }

    [Fact]
    public void FBUserHighScore_IsZeroWhenMissingAndNeverLowered()
    {
        // No scene is loaded. With prefs cleared the read gives 0, and the localTopScore key
        // exists afterwards.
        Assert.Equal(0, FBUser._fbUserHighScore);
        Assert.True(PlayerPrefs.HasKey("localTopScore"));
        FBUser._fbUserHighScore = 120;
        // 90 is below the stored 120, so the lower value is ignored.
        FBUser._fbUserHighScore = 90;
        Assert.Equal(120, FBUser._fbUserHighScore);
    }

    [Fact]
    public void PrintScore_PrintsAllTwelve()
    {
        // Fills indices 0 to 11 of the static list with names player0 to player11 and scores 0 to
        // 110.
        for (int i = 0; i < 12; i++)
        {
            ScoreContainer._scoreList[i] = new ScoreCard();
            ScoreContainer._scoreList[i].SetScoreCard("player" + i, (i * 10).ToString());
        }
        ScoreContainer.printScore();

        for (int i = 0; i < 12; i++)
            Assert.Contains("player" + i + " : " + i * 10, Out);
    }
}
