/*
 * Runs an action, then an optional callback, after a delay as a coroutine on the given behaviour.
 * WaitForSeconds uses scaled time, and the coroutine stops if that behaviour's object is
 * deactivated or destroyed.
 */
using UnityEngine;
using System.Collections;

public static class MonoExtensions
{
    public static void PerformActionWithDelay(this MonoBehaviour mono, float delay, System.Action action, System.Action callback = null)
    {
        mono.StartCoroutine(PerformActionWithDelayRoutine(mono, delay, action, callback));
    }

    static IEnumerator PerformActionWithDelayRoutine(this MonoBehaviour mono, float delay, System.Action action, System.Action callback)
    {
        yield return new WaitForSeconds(delay);
        action();
        if (callback != null) callback();
    }
}
