using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// Frame timers. A timer calls back once its delay has passed, with the seconds counted since
    /// it started or last fired; a repeating one then counts again from zero, a delay of 0 firing
    /// every frame. Ids start at 1, so callers keep 0 for "no timer". The timers run in the Update
    /// of a hidden object that the first AddTimer creates and that outlives scene loads.
    /// </summary>
    public sealed class TimerManager : MonoBehaviour
    {
        class Timer
        {
            public int id;
            public float delay;
            public float elapsed;
            public CallBack<float> callback;
            public bool onlyOnce;
            public bool ignoreTimeScale;
            public bool removed;
        }

        static TimerManager instance;
        static int lastID = 0;
        static readonly List<Timer> timers = new List<Timer>();

        /// <summary>
        /// onlyOnce removes the timer when it fires; ignoreTimeScale counts unscaled time.
        /// </summary>
        public static int AddTimer(float delay, CallBack<float> callback, bool onlyOnce = false, bool ignoreTimeScale = false)
        {
            if (instance == null)
            {
                GameObject go = new GameObject(typeof(TimerManager).Name);
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TimerManager>();
            }

            Timer timer = new Timer();
            timer.id = ++lastID;
            timer.delay = delay;
            timer.callback = callback;
            timer.onlyOnce = onlyOnce;
            timer.ignoreTimeScale = ignoreTimeScale;
            timers.Add(timer);
            return timer.id;
        }

        public static void Remove(int id)
        {
            for (int i = 0; i < timers.Count; i++)
            {
                if (timers[i].id == id)
                {
                    timers[i].removed = true;
                    timers.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes every timer that calls this method.
        /// </summary>
        public static void Remove(CallBack<float> callback)
        {
            for (int i = timers.Count - 1; i >= 0; i--)
            {
                if (timers[i].callback == callback)
                {
                    timers[i].removed = true;
                    timers.RemoveAt(i);
                }
            }
        }

        void Update()
        {
            // A timer added by a callback starts counting next frame; one removed by a callback
            // earlier in this pass does not fire.
            Timer[] current = timers.ToArray();
            for (int i = 0; i < current.Length; i++)
            {
                Timer timer = current[i];
                if (timer.removed)
                {
                    continue;
                }

                timer.elapsed += timer.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                if (timer.elapsed < timer.delay)
                {
                    continue;
                }

                float elapsed = timer.elapsed;
                timer.elapsed = 0;
                if (timer.onlyOnce)
                {
                    Remove(timer.id);
                }

                try
                {
                    timer.callback(elapsed);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
