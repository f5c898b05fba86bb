using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs calls queued from any thread on the main thread, in the order they were added, at the next
/// frame's Update. The component sits on the UApplication object.
/// </summary>
public class UICall : MonoBehaviour
{
    private static readonly List<Action> _calls = new List<Action>();
    private readonly List<Action> _running = new List<Action>();

    public static void AddCall(Action call)
    {
        lock (_calls)
        {
            _calls.Add(call);
        }
    }

    private void Update()
    {
        lock (_calls)
        {
            _running.AddRange(_calls);
            _calls.Clear();
        }
        // Calls added while these run wait for the next frame.
        for (int i = 0; i < _running.Count; i++)
        {
            try
            {
                _running[i]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        _running.Clear();
    }
}
