/*
 * Caches and shows the game's ads through one shared instance. A load without hide marks the ad's
 * kind and location as waiting, and the first didCache for that pair shows it and clears the mark,
 * so it is shown once.
 */
using System.Collections.Generic;

/// <summary>
/// The game's ad calls. A load without hide shows the ad as soon as it is cached; a load with hide
/// only caches it for a later Show call.
/// </summary>
public class ChartboostAd
{
    static ChartboostAd _instance;

    /// <summary>
    /// Keys are the type name followed by the location, such as "InterstitialDefault".
    /// </summary>
    readonly HashSet<string> _showWhenCached = new HashSet<string>();

    public static ChartboostAd Instance()
    {
        if (_instance == null)
        {
            _instance = new ChartboostAd();
            // Subscribed once, when the shared instance is created.
            Chartboost.didCache += _instance.OnCached;
        }
        return _instance;
    }

    void OnCached(CBAdType type, string location)
    {
        if (_showWhenCached.Remove(type + location))
            Chartboost.Show(type, location);
    }

    void Load(CBAdType type, string location, bool hide)
    {
        if (!hide)
            _showWhenCached.Add(type + location);
        Chartboost.Cache(type, location);
    }

    public void LoadInterstitialAd(bool hide = false) { Load(CBAdType.Interstitial, Chartboost.DEFAULT_LOCATION, hide); }
    public void LoadInterstitialAd(string location, bool hide) { Load(CBAdType.Interstitial, location, hide); }
    public void ShowInterstitialAd(string location = Chartboost.DEFAULT_LOCATION) { Chartboost.Show(CBAdType.Interstitial, location); }

    public void LoadMoreAppsAd(bool hide = false) { Load(CBAdType.MoreApps, Chartboost.DEFAULT_LOCATION, hide); }
    public void ShowMoreAppsAd() { Chartboost.Show(CBAdType.MoreApps, Chartboost.DEFAULT_LOCATION); }

    public void LoadRewardedVideoAd(bool hide = false) { Load(CBAdType.RewardedVideo, Chartboost.DEFAULT_LOCATION, hide); }
    public void ShowRewardedVideoAd() { Chartboost.Show(CBAdType.RewardedVideo, Chartboost.DEFAULT_LOCATION); }
}
