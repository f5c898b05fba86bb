// Small working replacement of the DOTween library, written for this project: the settings and
// control methods the project calls on tweens and sequences.
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetId<T>(this T t, object objectId) where T : Tween
        {
            t.id = objectId;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Makes the tween run from the given value back to the current one.</summary>
        public static T From<T>(this T t) where T : Tweener
        {
            t.SetFrom();
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            // A tween that is already nested, or a sequence that has started, is left as it is.
            if (t != null && t.active && t.sequenceParent == null && s.Add(t, t.FullDuration))
                t.sequenceParent = s;
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.Add(null, interval);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.Add(new SequenceCallback { callback = callback }, 0);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            // A tween nested in a sequence is controlled through its sequence only.
            if (t == null || !t.active || t.sequenceParent != null)
                return;
            if (complete)
                t.Complete();
            t.DoKill();
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.sequenceParent == null)
                t.isPlaying = false;
            return t;
        }

        /// <summary>Plays the tween again from its start.</summary>
        public static void Restart(this Tween t)
        {
            if (t == null || !t.active || t.sequenceParent != null)
                return;
            t.Rewind();
            t.isPlaying = true;
        }
    }
}
