using System;
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    public static Action _showEndScreen;

    public float _maxWaitTime = 5f;

    void OnEnable()
    {
        // The delayed call belongs to this object, so turning the screen off cancels it, and it
        // only fires while the screen is still shown.
        this.PerformActionWithDelay(_maxWaitTime, () =>
        {
            this.gameObject.SetActive(false);
            _showEndScreen();
        });
    }
}
