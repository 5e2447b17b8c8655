/*
 * Loads the saved player state (first-run flags, user name, ID and high score) from PlayerPrefs
 * into the static Consts fields each time the menu is enabled, then logs it. Clicks from the GUI
 * are routed by the clicked object's name to start play through ControlHub, show or hide the
 * leaderboard object, or activate the settings panel. ResetPlayerPrefs writes back the same
 * defaults that LoadPlayerPrefs reads as a fresh install.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuControl : MonoBehaviour
{
    public ControlHub _controlHub;
    public GameObject leaderboardObj;
    public SettingsControl _settingsControl;
    
    
    void LoadPlayerPrefs()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh install all three flags
        // read as 0: first time playing and posting, with no name set.
        int firstTimePlaying = PlayerPrefs.GetInt("playingFirstTime");
        int firstTimePosting = PlayerPrefs.GetInt("postingFirstTime");
        int firstTimeSetEntry = PlayerPrefs.GetInt("setName");
        Consts._userName = PlayerPrefs.GetString("UserName");

        if (Consts._userName == string.Empty)
        {
            Consts._userName = string.Empty;
        }

        if (firstTimePlaying == 0)
        {
            Consts._isPlayingFirstTime = true;
        }
        else
        {
            Consts._isPlayingFirstTime = false;
        }

        if (firstTimePosting == 0)
        {
            Consts._isPostingScoreFirstTime = true;
        }
        else
        {
            Consts._isPostingScoreFirstTime = false;
        }

        if (firstTimeSetEntry == 0)
        {
            Consts._setUserName = false;
        }
        else
        {
            Consts._setUserName = true;
        }

        Consts._userID      = PlayerPrefs.GetString("userID");
        Consts._highScore   = PlayerPrefs.GetInt("highScore");
    }

    void ResetPlayerPrefs()
    {
        // These values match what LoadPlayerPrefs treats as first-run state, so the next load sets
        // both first-time flags true and _setUserName false.
        PlayerPrefs.SetInt("playingFirstTime", 0);
        PlayerPrefs.SetInt("postingFirstTime", 0);
        PlayerPrefs.SetInt("setName", 0);
        PlayerPrefs.SetString("userID", string.Empty);
        PlayerPrefs.SetInt("highScore", 0);
        PlayerPrefs.SetString("UserName", string.Empty);

        Debug.Log("RESET SUCESSFULL...");
    }

    void printStats()
    {
        Debug.Log("user ID : " + Consts._userID);
        Debug.Log("user name : " + Consts._userName);
        Debug.Log("user score : " + Consts._highScore);
        Debug.Log("playing first time : " + Consts._isPlayingFirstTime);
        Debug.Log("posting first time : " + Consts._isPostingScoreFirstTime);
    }

    public void Start()
    {
    }

    void OnEnable()
    {
        // OnEnable runs on every activation, so Consts is reloaded from PlayerPrefs each time the
        // menu is shown, replacing any in-memory values.
        LoadPlayerPrefs();
        printStats();
    }

    public string GetUserID()
    {
        return string.Empty;
    }

    public string GetUsername()
    {
        return string.Empty;
    }
    public void OnRatingsListReceived(List<ScoreEntry> scoresList)
    {
        foreach (ScoreEntry entry in scoresList)
        {
            Debug.Log(entry.ToString());
        }
    }
    
    //GUI
    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        // Routing compares the source GameObject's name, so renaming a button in the scene
        // silently disconnects it; clicks from any other object do nothing.
        if (mouseEvent.Source.gameObject.name.Equals("playButton"))
        {
            OnPlayButtonPressed();
        }
        else if (mouseEvent.Source.gameObject.name.Equals("leaderboardButton"))
        {
            // _onPlayScreen stays true while the leaderboard is open and is cleared only by the
            // close button.
            Consts._onPlayScreen = true;
            OnLeaderboardButtonPressed();
        }
        else if (mouseEvent.Source.gameObject.name.Equals("closeButton"))
        {
            Consts._onPlayScreen = false;
            OnLeaderboardCloseButtonPressed();
        }
        else if (mouseEvent.Source.gameObject.name.Equals("settingsButton"))
        {
            OnSettingsButtonPressed();
        }

    }

    void OnLeaderboardCloseButtonPressed()
    {
        leaderboardObj.SetActive(false);
    }

    void OnLeaderboardPostFBButtonPressed()
    {
    }

    void OnFBButtonPressed()
    {
    }

    void OnLeaderboardButtonPressed()
    {
        leaderboardObj.SetActive(true);
    }

    void OnPlayButtonPressed()
    {
        _controlHub.PlayGame();
    }

    void OnSettingsButtonPressed()
    {
        _settingsControl.gameObject.SetActive(true);
    }
}
