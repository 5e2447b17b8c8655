using UnityEngine;

public class SettingsControl : MonoBehaviour
{
    /// <summary>
    /// TutorialControl sets playingFirstTime to 1, the same key the menu loads into
    /// Consts._isPlayingFirstTime.
    /// </summary>
    public bool IsTutorialComplete()
    {
        return PlayerPrefs.GetInt("playingFirstTime") == 1;
    }

    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        if (mouseEvent.Source.gameObject.name.Equals("settingsCloseButton"))
        {
            this.gameObject.SetActive(false);
        }
    }
}
