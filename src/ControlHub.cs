/*
 * Switches between the main menu and gameplay objects and routes the back key: on the play screen
 * the key returns to the menu, and anywhere else it quits. Consts._onPlayScreen is the shared flag
 * that decides which of the two happens.
 */
using UnityEngine;

public class ControlHub : MonoBehaviour
{
    const string TAG = "ControlHub :::: ";

    public GameObject _gameplayObject;
    public GameObject _mainMenuObject;

    // Use this for initialization
    public void Start()
    {

    }
    
    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {// if the back key is pressed
            if (Consts._onPlayScreen)
            {
                ShowMainMenu();
            }
            else
            {
                Application.Quit();
            }
        }
    }

    public void PlayGame()
    {
        // Gameplay is activated before StartNewGame so that its delayed steps, which run as
        // coroutines on that object, can start.
        _gameplayObject.SetActive(true);
        _gameplayObject.GetComponent<Gameplay>().StartNewGame();
        _mainMenuObject.SetActive(false);
    }

    public void RefreshPlayScreen()
    {
        _gameplayObject.SetActive(false);
        // The delay runs on this hub, which stays active, because the gameplay object is inactive
        // for those 0.1 seconds; re-enabling it runs Gameplay.OnEnable again before the new game
        // starts.
        this.PerformActionWithDelay(0.1f, () =>
        {
            _gameplayObject.SetActive(true);
            PlayGame();
        });
    }

    public void ShowMainMenu()
    {
        Consts._onPlayScreen = false;
        _mainMenuObject.SetActive(true);
        _gameplayObject.SetActive(false);
    }

    public void OnEnable()
    {
        
    }

    public void OnDisable()
    {

    }
}
