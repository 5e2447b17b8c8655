// Stand-in for the Chartboost ad network's plug-in: no network and no ads. Caching makes an ad of a
// kind ready at a location; showing a ready one puts it on screen and uses it up; the person closes
// it, or watches a rewarded video to its end. Each step is printed and reported through the events.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum CBAdType { Interstitial, MoreApps, RewardedVideo }

public static class Chartboost
{
    public const string DEFAULT_LOCATION = "Default";

    public static event Action<CBAdType, string> didCache, didFail, didDismiss, didComplete;

    static readonly HashSet<string> ready = new HashSet<string>();
    static CBAdType shownType;
    static string shownLocation;

    /// <summary>The ad on screen, or null.</summary>
    public static string OnScreen { get { return shownLocation == null ? null : shownType + " at " + shownLocation; } }

    public static void Cache(CBAdType type, string location)
    {
        ready.Add(type + location);
        Debug.Log("[ad] " + type + " cached at " + location);
        if (didCache != null) didCache(type, location);
    }

    public static void Show(CBAdType type, string location)
    {
        if (!ready.Remove(type + location))
        {
            Debug.Log("[ad] no " + type + " ready at " + location);
            if (didFail != null) didFail(type, location);
            return;
        }
        shownType = type;
        shownLocation = location;
        Debug.Log("[ad] on screen: " + OnScreen);
    }

    /// <summary>The person closes the ad on screen.</summary>
    public static void Close()
    {
        if (shownLocation == null) return;
        string location = shownLocation;
        shownLocation = null;
        Debug.Log("[ad] closed " + shownType + " at " + location);
        if (didDismiss != null) didDismiss(shownType, location);
    }

    /// <summary>The person watches the ad to its end; a rewarded video reports completion first.</summary>
    public static void Finish()
    {
        if (shownLocation != null && shownType == CBAdType.RewardedVideo && didComplete != null)
            didComplete(shownType, shownLocation);
        Close();
    }
}
