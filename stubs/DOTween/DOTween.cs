// Small working replacement of the DOTween library, written for this project: the entry class and
// the tween manager. As in the real library, a hidden DontDestroyOnLoad GameObject carries a
// component whose Update advances every live tween by Time.deltaTime.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent component;

        public static Sequence Sequence()
        {
            return Add(new Sequence(), null);
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return To(getter, setter, endValue, duration, null);
        }

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(new TweenerCore<int, int, NoOptions>(getter, setter, endValue, duration, (a, b, p) => (int)Math.Round(a + (b - a) * p)), null);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return To(getter, setter, endValue, duration, true, true, false, null);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return To(getter, setter, endValue, duration, true, true, true, null);
        }

        /// <summary>Kills the tweens whose target or id is targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && t.sequenceParent == null && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId)))
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        // Vector2 tween that only moves the given axes; the others keep what the property holds.
        internal static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration, bool x, bool y, bool snapping, object target)
        {
            return Add(new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration, (a, b, p) =>
            {
                Vector2 v = getter();
                if (x)
                    v.x = Mix(a.x, b.x, p, snapping);
                if (y)
                    v.y = Mix(a.y, b.y, p, snapping);
                return v;
            }), target);
        }

        internal static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, bool x, bool y, bool z, object target)
        {
            return Add(new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, (a, b, p) =>
            {
                Vector3 v = getter();
                if (x)
                    v.x = Mix(a.x, b.x, p, false);
                if (y)
                    v.y = Mix(a.y, b.y, p, false);
                if (z)
                    v.z = Mix(a.z, b.z, p, false);
                return v;
            }), target);
        }

        internal static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration, object target)
        {
            return Add(new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, (a, b, p) => Mix(a, b, p, false)), target);
        }

        // Colour tween; alphaOnly leaves r, g and b as the property holds them.
        internal static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration, bool alphaOnly, object target)
        {
            return Add(new TweenerCore<Color, Color, ColorOptions>(getter, setter, endValue, duration, (a, b, p) =>
            {
                Color c = getter();
                if (!alphaOnly)
                {
                    c.r = Mix(a.r, b.r, p, false);
                    c.g = Mix(a.g, b.g, p, false);
                    c.b = Mix(a.b, b.b, p, false);
                }
                c.a = Mix(a.a, b.a, p, false);
                return c;
            }), target);
        }

        internal static float Mix(float a, float b, float p, bool snapping)
        {
            float v = a + (b - a) * p;
            return snapping ? (float)Math.Round(v) : v;
        }

        internal static T Add<T>(T t, object target) where T : Tween
        {
            if (component == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
            t.target = target;
            tweens.Add(t);
            return t;
        }

        // Runs a callback; an error in it is logged and does not stop the other tweens.
        internal static void Call(TweenCallback callback)
        {
            if (callback == null)
                return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: an error inside a tween callback was taken care of: " + e);
            }
        }

        internal static void Update(float deltaTime)
        {
            // Tweens made during this update start on the next one.
            int count = tweens.Count;
            for (int i = 0; i < count; i++)
            {
                Tween t = tweens[i];
                if (!t.active || !t.isPlaying || t.sequenceParent != null)
                    continue;
                if (t.TargetMissing())
                    t.DoKill();
                else
                    t.Advance(deltaTime);
            }
            tweens.RemoveAll(t => !t.active || t.sequenceParent != null);
        }
    }
}

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        /// <summary>
        /// This stub has only the normal Update, which advances tweens by Time.deltaTime as it
        /// stands. The library's component also has LateUpdate and FixedUpdate for tweens set to
        /// those update types, and scales the step by DOTween.timeScale, which this stub does not
        /// have.
        /// </summary>
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
