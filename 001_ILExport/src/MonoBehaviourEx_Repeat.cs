using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Repeat runs an action count times on the behaviour's coroutine, waiting interval seconds before
/// each run (an interval of 0 still waits to the next frame), then calls complete.
/// </summary>
public static class MonoBehaviourEx_Repeat
{
    public static Coroutine Repeat(this MonoBehaviour self, float interval, int count, Action<int> action, Action complete = null)
    {
        return self.StartCoroutine(RepeatRoutine(interval, count, action, complete));
    }

    /// <summary>
    /// Same as Repeat, passing arg to every run.
    /// </summary>
    public static Coroutine Repeat<T>(this MonoBehaviour self, float interval, int count, Action<int, T> action, T arg)
    {
        return self.StartCoroutine(RepeatRoutine(interval, count, i => action(i, arg), null));
    }

    private static IEnumerator RepeatRoutine(float interval, int count, Action<int> action, Action complete)
    {
        for (int i = 0; i < count; i++)
        {
            yield return new WaitForSeconds(interval);
            action?.Invoke(i);
        }
        complete?.Invoke();
    }
}
