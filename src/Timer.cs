using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Counts down before the game resumes after the rewarded video. Gameplay points _resumeGame at
/// its ResumeGame.
/// </summary>
public class Timer : MonoBehaviour
{
    public static Action _resumeGame;

    public dfLabel _countLabel;
    public int _seconds = 3;

    void OnEnable()
    {
        StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        for (int i = _seconds; i > 0; i--)
        {
            _countLabel.Text = i.ToString();
            yield return new WaitForSeconds(1);
        }

        this.gameObject.SetActive(false);
        _resumeGame();
    }
}
