using UnityEngine;

/// <summary>
/// Shown by Gameplay.StartNewGame until the tutorial is complete. Its button marks it complete and
/// starts the game.
/// </summary>
public class TutorialControl : MonoBehaviour
{
    public ControlHub _controlHub;

    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        if (mouseEvent.Source.gameObject.name.Equals("tutorialDoneButton"))
        {
            PlayerPrefs.SetInt("playingFirstTime", 1);
            Consts._isPlayingFirstTime = false;
            this.gameObject.SetActive(false);
            _controlHub.PlayGame();
        }
    }
}
