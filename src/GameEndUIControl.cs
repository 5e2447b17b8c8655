/*
 * Drives the game-over panel: it shows the final score, routes button clicks by the clicked
 * object's name to the menu, a replay, score posting, or SMS and email sharing, and keeps
 * Consts._highScore up to date. Posting goes through static _post delegates filled in elsewhere,
 * and Gameplay wires _createUser and _postScore to FBUser; a delegate that is unset is skipped.
 * The game-over subscription is held only while this panel is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using DaikonForge.Tween;

public class GameEndUIControl : MonoBehaviour
{
    public delegate void _post();

    public LivesUIControl _livesControl;
    public GameObject _enterNameScreen;
    public dfLabel _scoreLabel;
    public ControlHub _controlHub;
    public GameObject facebookConnectObject;
    public SoundHandler _soundHandler;

    int _score;
    public static _post _postScore;
    public static _post _createUser;
    public static _post _initFB;
    public static _post _getName;
    public static _post _postFB;

    void Start()
    {
        EtceteraAndroid.initTTS();
    }

    /// <summary>
    /// Gameplay calls this right after activating the panel; _score keeps the value that PostScore
    /// compares against the high score.
    /// </summary>
    public void Initialize(int score, int lives)
    {
        _score = score;
        _scoreLabel.Text = score.ToString();
    }

    void PostScore()
    {
        // On the first post only the user is created and no score is sent; CreateUser clears the
        // first-time flag, so the next press takes the else branch.
        if (Consts._isPostingScoreFirstTime)
        {
            if (_createUser != null)
            {
                _createUser();
            }
        }
        else
        {
            // A tie counts as a new best. Gameplay.GameOver already copies a higher score into
            // Consts._highScore, so with a score of 80 and a high score of 80 the else branch runs
            // and the score is posted.
            if (_score < Consts._highScore)
            {
                Debug.Log("Current score is less than hight score...");
            }
            else
            {
                Consts._highScore = _score;
                PlayerPrefs.SetInt("highScore", _score);

                Debug.Log("Allow to post hight score");

                if (_postScore != null)
                {
                    _postScore();
                }
            }
        }
    }

    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {

        // Buttons are told apart by the GameObject name of the event source, so a button whose
        // name matches none of these does nothing.
        if (mouseEvent.Source.gameObject.name.Equals("closeButton"))
        {
            _controlHub.ShowMainMenu();
            this.gameObject.SetActive(false);
        }
        else if (mouseEvent.Source.gameObject.name.Equals("playAgainButton"))
        {
            _controlHub.RefreshPlayScreen();
            this.gameObject.SetActive(false);
        }
        else if (mouseEvent.Source.gameObject.name.Equals("postFacebookButton"))
        {
            // Without a saved user name, the name entry screen opens instead and nothing is
            // posted.
            if (!Consts._setUserName)
            {
                _enterNameScreen.SetActive(true);
            }
            else
            {
                PostScore();
            }
        }
        else if (mouseEvent.Source.gameObject.name.Equals("shareSMSButton"))
        {
            ShareAndroid.ShowSmsComposer(Consts._highScore);
        }
        else if (mouseEvent.Source.gameObject.name.Equals("shareEmailButton"))
        {
            ShareAndroid.ShowEmail(Consts._highScore);
        }
    }

    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps the static event from
        // calling this panel while it is hidden.
        Gameplay._gameOverEvent += OnGameEnded;
    }

    void OnGameEnded()
    {
        Debug.Log("OnGameEnded");
        if (_score > Consts._highScore)
        {
            Consts._highScore = _score;
        }
    }
 
    void OnDisable()
    {
        Gameplay._gameOverEvent -= OnGameEnded;
    }

    public void OnRatingsListReceived(List<ScoreEntry> scoresList)
    {

    }

    void LoadPlayerPrefs()
    {
        // PlayerPrefs returns 0 or an empty string for missing keys, so on a fresh install both
        // first-time flags come out true and _setUserName comes out false.
        int playingFirstTime = PlayerPrefs.GetInt("playingFirstTime");
        int postingFirstTime = PlayerPrefs.GetInt("postingFirstTime");
        int setName = PlayerPrefs.GetInt("setName");

        Consts._userName = PlayerPrefs.GetString("UserName");

        if (Consts._userName == string.Empty)
        {
            Consts._userName = string.Empty;
        }

        Consts._isPlayingFirstTime = (playingFirstTime == 0) ? true : false;
        Consts._isPostingScoreFirstTime = (postingFirstTime == 0) ? true : false;
        Consts._setUserName = (setName == 0) ? false : true;
        Consts._userID = PlayerPrefs.GetString("userID");
        Consts._highScore = PlayerPrefs.GetInt("highScore");
    }
}
