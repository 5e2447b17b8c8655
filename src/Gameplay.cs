/*
 * Runs the number game. Each round shows one number, plays the sound of a different one, puts both
 * on two buttons, and uses a red sprite to say whether the player must pick the spoken number or
 * the other one. A timer checked in FixedUpdate turns a slow answer into a wrong one; right
 * answers add score and build a streak that raises the multiplier and shortens the round, while
 * wrong ones cost a life. At zero lives the game-over path saves the high score, raises
 * _gameOverEvent, and either offers a rewarded ad or shows the end screen. Static delegates on the
 * ad, timer and loading classes are pointed at this object's methods in Awake, OnEnable and Start.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using System;
using DaikonForge.Tween;

public class Gameplay : MonoBehaviour
{
    const string TAG = "Gameplay :::: ";

    public const float INITIAL_TIMER = 10f;
    public float timerReduction = 2.5f;
    public float MIN_TIMER = 1.5f;

    public dfSlicedSprite redSprite;
    public dfLabel questionLabel;
    public dfLabel scoreValueLabel;

    public dfButton answer1Button;
    public dfButton answer2Button;

    public dfSlicedSprite backgroundTexture;
    public dfSlicedSprite timeSliderContainer;
    public dfSlicedSprite progressBarFill;

    public LivesUIControl _livesControl;
    public SoundHandler _soundHandler;

    public GameObject gameEndScreen;
    public ControlHub _controlHub;
    public SettingsControl _settings;
    public GameObject _tutorialObject;
    public GameObject _enterNameObject;
    public GameObject _watchAdObject;
    public GameObject _Timer;
    public GameObject _loadingScreen;

    public int _scoreIncrement = 10;
    public int scoreMultiplier = 1;

    private bool pickCorrect;
    bool _questionPresented;
    private int currentScore;

    private int currentStreak;
    private int lives = LivesUIControl.MAX_LIVES;

    public int MIN_NUMBER = 1;
    public int MAX_NUMBER = 10;
    /// <summary>
    /// Holds the number whose sound was played; button text is compared against its string form to
    /// judge an answer.
    /// </summary>
    int numberSpoken = int.MinValue;

    System.Random rnd = new System.Random();

    private float _expireRoundTime = INITIAL_TIMER;
    /// <summary>
    /// float.MinValue marks that no round is being timed, and FixedUpdate skips the countdown while
    /// it holds.
    /// </summary>
    private float _startTime = float.MinValue;

    const int _scoreMinStreak = 3;

    public static Color WRONG_COLOR = Color.red;
    public static Color RIGHT_COLOR = Color.green;

    public static event Action _gameOverEvent;

    int _currentScore
    {
        get { return currentScore; }
        set
        {
            currentScore = value;
            UpdateScoreValue();
        }
    }

    public int _scoreMultiplier
    {
        get { return scoreMultiplier; }
        set
        {
            scoreMultiplier = value;
            UpdateScoreMultiplier();
            // Every multiplier change also shortens the round by timerReduction, down to
            // MIN_TIMER: with the defaults the limit goes 10, 7.5, 5, 2.5, then stays at 1.5.
            // Setting the multiplier back to 1 shrinks it too, so callers reset _expireRoundTime
            // after it.
            _expireRoundTime = Mathf.Max(MIN_TIMER, _expireRoundTime - timerReduction);
        }
    }

    int _currentStreak
    {
        get { return currentStreak; }
        set
        {
            // Reaching _scoreMinStreak resets the streak and raises the multiplier, so every third
            // correct answer in a row adds one: the first three answers score 10 each and the next
            // three 20 each.
            if (value >= _scoreMinStreak)
            {
                currentStreak = 0;
                _scoreMultiplier++;
            }
            else
            {
                currentStreak = value;
            }
        }
    }

    public int _lives
    {
        get { return lives; }
        set
        {
            // The UI refreshes only on a change, which is why callers call UpdateLivesValue again
            // after assigning a value that may already be the current one.
            if (lives != value)
            {
                lives = value;
                UpdateLivesValue();
            }
        }
    }

    void ShowEndPopUp()
    {
        ShowGameEndScreen(_currentScore, _lives);
    }

    /// <summary>
    /// Called through Timer._resumeGame. It continues with the current score and multiplier but
    /// with 2 lives and a full-length round, and the next question comes one second later.
    /// </summary>
    void ResumeGame()
    {
        _startTime = float.MinValue;
        progressBarFill.FillAmount = 1;

        ClearNumbers();
        _expireRoundTime = INITIAL_TIMER;
        _lives = 2;
        _soundHandler.PlayMusicAudio(true);
        gameEndScreen.SetActive(false);
        _questionPresented = false;
        _expireRoundTime = INITIAL_TIMER;
        UpdateLivesValue();


        this.PerformActionWithDelay(1, () =>
        {
            PresentQuestion();
        });

    }

    /// <summary>
    /// Called through ChartboostAdListener._get2Lifes. It only switches screens and activates
    /// _Timer; the lives themselves are set in ResumeGame.
    /// </summary>
    void AddTwoLifes()
    {
        _soundHandler.PlayMusicAudio(false);

        _Timer.SetActive(true);
        _loadingScreen.SetActive(false);
        gameEndScreen.SetActive(false);
    }

    void ShowLoadingScreen()
    {
        _loadingScreen.SetActive(true);
    }

    void OnEnable()
    {
        // These delegates let the ad and loading screens open the end screen through ShowEndPopUp.
        // The rewarded video is preloaded with the same true argument that the test panel's 'And
        // Hide' button passes.
        watchAd._showEndScreen = ShowEndPopUp;
        LoadingScreen._showEndScreen = ShowEndPopUp;
        ChartboostAd.Instance().LoadRewardedVideoAd(true);
    }

    void Awake()
    {
        Debug.Log("Gameplay :::: Awake");
        AWAKE_PARTIAL_FB();
    }

    void Start()
    {
        Timer._resumeGame = ResumeGame;
        watchAd._showLoadingScreen = ShowLoadingScreen;
        ChartboostAdListener._get2Lifes = AddTwoLifes;
        ChartboostAdListener._adCancle = GameOver;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Acts only while the end screen is open: on resume the screen is switched off and back on
        // after 0.15 seconds, which runs GameEndUIControl's OnDisable and OnEnable again.
        bool endScreenOpen = gameEndScreen.activeSelf;

        if (!endScreenOpen)
        {
            return;
        }

        if (!pauseStatus)
        {
            gameEndScreen.SetActive(false);

            this.PerformActionWithDelay(0.15f, () =>
            {
                gameEndScreen.SetActive(true);
            });
            
            
        }
    }

    public void StartNewGame()
    {
        ChartboostAd.Instance().LoadRewardedVideoAd(true);
        Consts._onPlayScreen = true;
        Consts._watchAd = false;

        // Until the tutorial is complete no round starts; the name entry and tutorial screens are
        // shown instead.
        if (!_settings.IsTutorialComplete())
        {
            ShowEnterName();
            ShowTutorial();
            _soundHandler.PlayMusicAudio(false);
        }
        else
        {
            gameEndScreen.SetActive(false);
            ResetGame();
            _soundHandler.PlayMusicAudio(true);
            gameEndScreen.SetActive(false);
            _currentStreak = 0;
            // The multiplier is reset before _expireRoundTime because its setter shortens the
            // timer; in the reverse order a new game would start with 7.5 seconds instead of 10.
            _scoreMultiplier = 1;
            _currentScore = 0;
            _questionPresented = false;
            _expireRoundTime = INITIAL_TIMER;
            _lives = LivesUIControl.MAX_LIVES;
            // Called explicitly because the _lives setter skips the UI update when lives already
            // equal MAX_LIVES.
            UpdateLivesValue();

            this.PerformActionWithDelay(1, () =>
            {
                PresentQuestion();
            });
            _loadingScreen.SetActive(false);
        }
        
    }

    void PresentQuestion()
    {
        // The flag keeps a call from replacing a question that is still open.
        if (_questionPresented)
            return;

        // The upper bound of Next is exclusive, so values run from MIN_NUMBER to MAX_NUMBER. The
        // loop below needs MAX_NUMBER above MIN_NUMBER to end.
        int answer1 = rnd.Next(MIN_NUMBER, MAX_NUMBER + 1);
        int answer2 = rnd.Next(MIN_NUMBER, MAX_NUMBER + 1);

        while (answer2 == answer1)
        {
            answer2 = rnd.Next(MIN_NUMBER, MAX_NUMBER + 1);
        }

        questionLabel.Text = answer1.ToString();

        // Next(1, 3) returns 1 or 2, so each choice here is a coin flip: first which button holds
        // which number, then which rule applies.
        if (rnd.Next(1, 3) == 1)
        {
            answer1Button.Text = answer1.ToString();
            answer2Button.Text = answer2.ToString();
        }
        else
        {
            answer1Button.Text = answer2.ToString();
            answer2Button.Text = answer1.ToString();
        }

        // With answer1 = 3 and answer2 = 7, the label shows 3 and 7 is spoken. If pickCorrect is
        // true (red hidden), the button showing 7 is right; otherwise (red shown), the button
        // showing 3 is right.
        pickCorrect = (rnd.Next(1, 3) == 1) ? true : false;

        if (pickCorrect)
        {
            ShowRedSprite(false);
        }
        else
        {
            ShowRedSprite(true);
        }

        numberSpoken = answer2;
        _startTime = Time.time;
        progressBarFill.FillAmount = 1;

        _soundHandler.PlayNumberSound(numberSpoken);

        _questionPresented = true;
    }

    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        Debug.Log("PRESSED = " + mouseEvent.Source.gameObject.name);

        if (mouseEvent.Source.gameObject.name.Equals("MenuButton"))
        {
            Consts._onPlayScreen = false;
            OnMenuButton();
        }
        else if (_questionPresented)
        {
            if (mouseEvent.Source.gameObject.name.Equals("Button_1"))
            {
                // Clearing _startTime first stops FixedUpdate from also timing out this round.
                _startTime = float.MinValue;

                if (pickCorrect)
                {
                    if (answer1Button.Text.Equals(numberSpoken.ToString()))
                    {
                        CorrectAnswer();
                    }
                    else
                    {
                        WrongAnswer();
                    }
                }
                else
                {
                    if (answer1Button.Text.Equals(numberSpoken.ToString()))
                    {
                        WrongAnswer();
                    }
                    else
                    {
                        CorrectAnswer();
                    }
                }
            }
            else if (mouseEvent.Source.gameObject.name.Equals("Button_2"))
            {
                _startTime = float.MinValue;

                if (pickCorrect)
                {
                    if (answer2Button.Text.Equals(numberSpoken.ToString()))
                    {
                        CorrectAnswer();
                    }
                    else
                    {
                        WrongAnswer();
                    }
                }
                else
                {
                    if (answer2Button.Text.Equals(numberSpoken.ToString()))
                    {
                        WrongAnswer();
                    }
                    else
                    {
                        CorrectAnswer();
                    }
                }
            }
            // Cleared right away, before the delayed PresentQuestion runs 0.2 seconds later, so
            // that call is not blocked by the flag.
            _questionPresented = false;
        }
    }

    public void FixedUpdate()
    {
        if (_startTime != float.MinValue)
        {
            float currentTime = Time.time - _startTime;

            // A timeout counts as a wrong answer. Otherwise the fill falls linearly: 2.5 seconds
            // into a 10-second round it is 1 - 2.5/10 = 0.75.
            if (currentTime >= _expireRoundTime)
            {
                WrongAnswer();
                _questionPresented = false;
                _startTime = float.MinValue;
            }
            else
            {
                progressBarFill.FillAmount = 1 - (currentTime / _expireRoundTime);
            }
        }
    }

    void UpdateScoreMultiplier()
    {
        Debug.Log("_scoreMultiplier = " + _scoreMultiplier);
    }

    void UpdateScoreValue()
    {
        scoreValueLabel.Text = _currentScore.ToString();
    }

    void UpdateLivesValue()
    {
        _livesControl.SetLives(_lives);
    }

    void WrongAnswer()
    {
        _soundHandler.PlayAnswer(false);
        // Goes through the _lives setter, so the life icons update; at zero or fewer lives the
        // game ends instead of a new question appearing.
        _lives--;
        ClearNumbers();
        _currentStreak = 0;
        if (_lives <= 0)
        {
            GameOver();
        }
        else
        {
            this.PerformActionWithDelay(0.2f, () =>
            {
                PresentQuestion();
            });
            
        }
    }

    void CorrectAnswer()
    {
        _soundHandler.PlayAnswer(true);
        ClearNumbers();
        // The score is added before the streak grows, so the answer that raises the multiplier is
        // still scored at the old multiplier.
        _currentScore += (_scoreMultiplier * _scoreIncrement);
        _currentStreak++;
        
        this.PerformActionWithDelay(0.2f, () =>
        {
            PresentQuestion();
        });
    }

    void GameOver()
    {
        // The high score is saved before the event fires, so GameEndUIControl's handler already
        // sees the updated value.
        if (_currentScore > Consts._highScore)
        {
            Consts._highScore = _currentScore;
            PlayerPrefs.SetInt("highScore", Consts._highScore);
        }

        if (_gameOverEvent != null)
        {
            _gameOverEvent();
        }

        // When Consts._watchAd is false, the rewarded-ad offer is shown instead of the end screen;
        // StartNewGame clears the flag for each new game.
        if (!Consts._watchAd)
        {
            _watchAdObject.SetActive(true);
        }
        else
        {
            _soundHandler.PlayMusicAudio(false);
            Debug.Log("GAME OVER!!!");
            this.PerformActionWithDelay(1f, () =>
            {
                ShowGameEndScreen(_currentScore, _lives);
            });
        }
    }

    public void OnDoubleClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        // A double click is handled the same way as a single click.
        OnClick(control, mouseEvent);
    }

    void ClearNumbers()
    {
        questionLabel.Text = string.Empty;
        answer1Button.Text = string.Empty;
        answer2Button.Text = string.Empty;
        backgroundTexture.Color = Color.white;
    }

    void ResetGame()
    {
        _questionPresented = false; 
        _startTime = float.MinValue;
        progressBarFill.FillAmount = 1;
        
        ClearNumbers();
        _currentStreak = 0;
        _scoreMultiplier = 1;
        _currentScore = 0;
        // Set after the multiplier for the same reason as in StartNewGame.
        _expireRoundTime = INITIAL_TIMER;
        _lives = LivesUIControl.MAX_LIVES;
    }

    void OnMenuButton()
    {
        // After 0.2 seconds the game is reset and the menu is shown; ShowMainMenu deactivates this
        // object.
        this.PerformActionWithDelay(0.2f, () =>
        {
            ResetGame();
            _controlHub.ShowMainMenu();
        });
    }

    void ShowGameEndScreen(int score, int livesLeft)
    {
        gameEndScreen.SetActive(true);
        gameEndScreen.GetComponent<GameEndUIControl>().Initialize(score, livesLeft);
    }

    void ShowTutorial()
    {
        _tutorialObject.SetActive(true);
    }

    void ShowEnterName()
    {
        if (_enterNameObject != null)
        {
            _enterNameObject.SetActive(true);
        }
    }

    void ShowRedSprite(bool yesNo)
    {
        redSprite.gameObject.SetActive(yesNo);

        if (yesNo == true)
            redSprite.ZOrder = 0;

        questionLabel.ZOrder = 1;
    }

    void AWAKE_PARTIAL_FB()
    {
        // Assigned in Awake, so GameEndUIControl's posting delegates are set as soon as this
        // object loads.
        GameEndUIControl._createUser = FBUser.CreateUser;
        GameEndUIControl._postScore = FBUser.PostScore;
    }

    void START_PARTIAL_FB()
    {
        
    }
}
