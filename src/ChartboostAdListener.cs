using System;
using UnityEngine;

/// <summary>
/// Turns the ad network's rewarded video reports into the game's hooks: watched to the end calls
/// _get2Lifes, closed early or failed calls _adCancle.
/// </summary>
public class ChartboostAdListener : MonoBehaviour
{
    public static Action _get2Lifes;
    public static Action _adCancle;

    bool _rewarded;

    void OnEnable()
    {
        Chartboost.didComplete += OnCompleted;
        Chartboost.didDismiss += OnDismissed;
        Chartboost.didFail += OnFailed;
    }

    void OnDisable()
    {
        Chartboost.didComplete -= OnCompleted;
        Chartboost.didDismiss -= OnDismissed;
        Chartboost.didFail -= OnFailed;
    }

    void OnCompleted(CBAdType type, string location)
    {
        if (type != CBAdType.RewardedVideo)
            return;
        _rewarded = true;
        _get2Lifes();
    }

    void OnDismissed(CBAdType type, string location)
    {
        if (type != CBAdType.RewardedVideo)
            return;
        if (!_rewarded)
            _adCancle();
        _rewarded = false;
    }

    void OnFailed(CBAdType type, string location)
    {
        if (type == CBAdType.RewardedVideo)
            _adCancle();
    }
}
