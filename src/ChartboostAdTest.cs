/*
 * Draws an on-screen test panel of buttons in OnGUI that call the ChartboostAd singleton's load
 * and show methods for interstitial, MoreApps and rewarded video ads, plus a button that cycles
 * through three sample scenes. Every button is drawn and checked again on each GUI pass, and a
 * press calls straight into ChartboostAd.Instance(). Update quits the application when Escape,
 * which is also the Android back key, is pressed.
 */
using UnityEngine;

public class ChartboostAdTest : MonoBehaviour
{
    /// <summary>
    /// Three buttons fit across the shorter screen side with 10-pixel margins and gaps: on a 720 by
    /// 1280 screen the width is (720 - 40) / 3 ≈ 226.7, so the columns start at 10, 246.7 and
    /// 483.3, and the last one ends at 710.
    /// </summary>
    private float _buttonWidth = (Mathf.Min(Screen.height, Screen.width) - 40f) / 3f;
    private float _buttonHeight = 60;

    /// <summary>
    /// GUI.Button returns true only on the GUI pass in which the click lands, so each call below
    /// fires once per press. Rows sit at y = 100, 200, 300, 400 and 500, which is 100 pixels apart
    /// for buttons 60 pixels tall.
    /// </summary>
    void OnGUI()
    {
        //--------
        // Interstitial

        bool pushLoadInterstitialAndShow =
            GUI.Button(
              new Rect(10, 100, _buttonWidth, _buttonHeight),
              "Load Interstitial\nAnd Show");
        if (pushLoadInterstitialAndShow)
        {
            // The no-argument load is the 'And Show' variant, and the next button passes true for
            // 'And Hide'; the same pattern repeats for every ad type below.
            ChartboostAd.Instance().LoadInterstitialAd();
        }

        bool pushLoadInterstitialAndHide =
            GUI.Button(
              new Rect(20 + _buttonWidth, 100, _buttonWidth, _buttonHeight),
              "Load Interstitial\nAnd Hide");
        if (pushLoadInterstitialAndHide)
        {
            ChartboostAd.Instance().LoadInterstitialAd(true);
        }

        bool pushShowInterstitial =
            GUI.Button(
              new Rect(30 + 2 * _buttonWidth, 100, _buttonWidth, _buttonHeight),
              "Show Interstitial");
        if (pushShowInterstitial)
        {
            ChartboostAd.Instance().ShowInterstitialAd();
        }

        bool pushLoadInterstitialLocationAndShow =
            GUI.Button(
              new Rect(10, 200, _buttonWidth, _buttonHeight),
              "Load Interstitial\n(Location) And Show");
        if (pushLoadInterstitialLocationAndShow)
        {
            // The location buttons all pass the same location string, and the matching show call
            // below uses that string as well.
            ChartboostAd.Instance().LoadInterstitialAd("TEST_LOCATION", false);
        }

        bool pushLoadInterstitialLocationAndHide =
            GUI.Button(
              new Rect(20 + _buttonWidth, 200, _buttonWidth, _buttonHeight),
              "Load Interstitial\n(Location) And Hide");
        if (pushLoadInterstitialLocationAndHide)
        {
            ChartboostAd.Instance().LoadInterstitialAd("TEST_LOCATION", true);
        }

        bool pushShowInterstitialLocation =
            GUI.Button(
              new Rect(30 + 2 * _buttonWidth, 200, _buttonWidth, _buttonHeight),
              "Show Interstitial\n(Location)");
        if (pushShowInterstitialLocation)
        {
            ChartboostAd.Instance().ShowInterstitialAd("TEST_LOCATION");
        }

        //--------
        // MoreApps

        bool pushLoadMoreAppsAndShow =
            GUI.Button(
              new Rect(10, 300, _buttonWidth, _buttonHeight),
              "Load MoreApps\nAnd Show");
        if (pushLoadMoreAppsAndShow)
        {
            ChartboostAd.Instance().LoadMoreAppsAd();
        }

        bool pushLoadMoreAppsAndHide =
            GUI.Button(
              new Rect(20 + _buttonWidth, 300, _buttonWidth, _buttonHeight),
              "Load MoreApps\nAnd Hide");
        if (pushLoadMoreAppsAndHide)
        {
            ChartboostAd.Instance().LoadMoreAppsAd(true);
        }

        bool pushShowMoreApps =
            GUI.Button(
              new Rect(30 + 2 * _buttonWidth, 300, _buttonWidth, _buttonHeight),
              "Show MoreApps");
        if (pushShowMoreApps)
        {
            ChartboostAd.Instance().ShowMoreAppsAd();
        }

        //--------
        // RewardedVideo

        bool pushLoadRewardedVideoAndShow =
            GUI.Button(
              new Rect(10, 400, _buttonWidth, _buttonHeight),
              "Load RewardedVideo\nAnd Show");
        if (pushLoadRewardedVideoAndShow)
        {
            ChartboostAd.Instance().LoadRewardedVideoAd();
        }

        bool pushLoadRewardedVideoAndHide =
            GUI.Button(
              new Rect(20 + _buttonWidth, 400, _buttonWidth, _buttonHeight),
              "Load RewardedVideo\nAnd Hide");
        if (pushLoadRewardedVideoAndHide)
        {
            ChartboostAd.Instance().LoadRewardedVideoAd(true);
        }

        bool pushShowRewardedVideo =
            GUI.Button(
              new Rect(30 + 2 * _buttonWidth, 400, _buttonWidth, _buttonHeight),
              "Show RewardedVideo");
        if (pushShowRewardedVideo)
        {
            ChartboostAd.Instance().ShowRewardedVideoAd();
        }

        //--------
        // Scene

        bool pushLoadScene =
            GUI.Button(
              new Rect(10, 500, _buttonWidth, _buttonHeight),
              "Load Next Scene");
        if (pushLoadScene)
        {
            // Scenes cycle SampleScene → SampleSceneNext1 → SampleSceneNext2 → SampleScene and are
            // compared case-insensitively; in any other scene newScene stays null and the press
            // does nothing.
            string oldScene = Application.loadedLevelName;
            string newScene = null;
            if (oldScene.Equals("SampleScene", System.StringComparison.InvariantCultureIgnoreCase))
                newScene = "SampleSceneNext1";
            else if (oldScene.Equals("SampleSceneNext1", System.StringComparison.InvariantCultureIgnoreCase))
                newScene = "SampleSceneNext2";
            else if (oldScene.Equals("SampleSceneNext2", System.StringComparison.InvariantCultureIgnoreCase))
                newScene = "SampleScene";
            if (newScene != null) Application.LoadLevel(newScene);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so holding the key does not
        // repeat the call.
        if (Input.GetKeyDown(KeyCode.Escape))
        {// if the back key is pressed
            Application.Quit();
        }
    }
}
