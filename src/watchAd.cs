using System;
using UnityEngine;

/// <summary>
/// The offer shown at game over: watch a rewarded video to go on, or see the end screen. Gameplay
/// points the static hooks at its own methods.
/// </summary>
public class watchAd : MonoBehaviour
{
    public static Action _showEndScreen;
    public static Action _showLoadingScreen;

    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        if (mouseEvent.Source.gameObject.name.Equals("watchButton"))
        {
            this.gameObject.SetActive(false);
            Consts._watchAd = true;
            _showLoadingScreen();
            ChartboostAd.Instance().ShowRewardedVideoAd();
        }
        else if (mouseEvent.Source.gameObject.name.Equals("noThanksButton"))
        {
            this.gameObject.SetActive(false);
            _showEndScreen();
        }
    }
}
