// Small working replacement of the DOTween library, written for this project: the tween types.
// A tween moves its value over the engine's frames (linear easing; the Ease set is ignored), with
// loops (Restart/Yoyo, -1 infinite), sequences of tweens, intervals and callbacks.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InCubic,
        InOutCirc
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public abstract class Tween : ABSSequentiable
    {
        public TweenCallback onUpdate;
        public TweenCallback onComplete;
        public TweenCallback onKill;

        internal object id;
        internal object target;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool autoKill = true;
        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal Sequence sequenceParent;

        // Place inside the current loop; fresh means the loop has not been rendered yet.
        private float position;
        private bool fresh = true;
        private int completedLoops;

        // Length of one loop.
        internal abstract float Duration { get; }

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : Duration * loops; }
        }

        // Shows the loop-local place "to", coming from "from" (-1 when the loop starts afresh).
        internal abstract void Render(float from, float to);

        // True when a tweened Unity object has been destroyed: the tween is then killed, as the
        // real library's safe mode does.
        internal abstract bool TargetMissing();

        // Moves a playing root tween on by dt seconds.
        internal void Advance(float dt)
        {
            float duration = Duration;
            while (active && !isComplete)
            {
                float to = Math.Min(position + dt, duration);
                dt -= to - position;
                bool backwards = loopType == LoopType.Yoyo && completedLoops % 2 == 1;
                float from = fresh ? (backwards ? duration : -1) : (backwards ? duration - position : position);
                Render(from, backwards ? duration - to : to);
                fresh = false;
                position = to;
                if (to < duration)
                    break;
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    isComplete = true;
                    break;
                }
                position = 0;
                fresh = true;
                if (duration <= 0)
                    break;
            }
            if (!active)
                return;
            DOTween.Call(onUpdate);
            if (isComplete)
            {
                DOTween.Call(onComplete);
                if (autoKill)
                    DoKill();
            }
        }

        // Sets a tween nested in a sequence to the given time of its own timeline.
        internal void Goto(float time)
        {
            float duration = Duration;
            float full = FullDuration;
            if (time > full)
                time = full;
            int lastLoop = Math.Max(loops, 1) - 1;
            int loop = duration > 0 ? Math.Min((int)(time / duration), lastLoop) : lastLoop;
            float place = time - loop * duration;
            Render(-1, loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - place : place);
            DOTween.Call(onUpdate);
            bool done = time >= full;
            if (done && !isComplete)
                DOTween.Call(onComplete);
            isComplete = done;
        }

        internal virtual void Rewind()
        {
            position = 0;
            fresh = true;
            completedLoops = 0;
            isComplete = false;
        }

        internal void Complete()
        {
            if (active && !isComplete && loops >= 0)
                Advance(float.PositiveInfinity);
        }

        internal virtual void DoKill()
        {
            if (!active)
                return;
            active = false;
            DOTween.Call(onKill);
        }
    }

    public abstract class Tweener : Tween
    {
        // From(): the target jumps to the end value now and tweens back to where it was.
        internal abstract void SetFrom();
    }

    public sealed class Sequence : Tween
    {
        private readonly List<ABSSequentiable> items = new List<ABSSequentiable>();
        private float duration;
        // Locked once it has started: later Appends leave the tween playing on its own.
        private bool locked;

        internal override float Duration
        {
            get { return duration; }
        }

        // Puts an item (null for an interval) at the end; false once the sequence has started.
        internal bool Add(ABSSequentiable item, float length)
        {
            if (locked)
                return false;
            if (item != null)
            {
                item.sequencedPosition = duration;
                items.Add(item);
            }
            duration += length;
            return true;
        }

        internal override void Render(float from, float to)
        {
            locked = true;
            if (to >= from)
            {
                for (int i = 0; i < items.Count && active; i++)
                {
                    ABSSequentiable item = items[i];
                    float start = item.sequencedPosition;
                    Tween tween = item as Tween;
                    if (tween == null)
                    {
                        if (from < start && start <= to)
                            DOTween.Call(((SequenceCallback)item).callback);
                    }
                    else if (start + tween.FullDuration >= from && start <= to)
                    {
                        tween.Goto(Math.Max(to - start, 0));
                    }
                }
            }
            else
            {
                for (int i = items.Count - 1; i >= 0 && active; i--)
                {
                    Tween tween = items[i] as Tween;
                    float start = items[i].sequencedPosition;
                    if (tween != null && start <= from && start + tween.FullDuration >= to)
                        tween.Goto(Math.Max(to - start, 0));
                }
            }
        }

        internal override bool TargetMissing()
        {
            foreach (ABSSequentiable item in items)
            {
                Tween tween = item as Tween;
                if (tween != null && tween.TargetMissing())
                    return true;
            }
            return false;
        }

        internal override void Rewind()
        {
            base.Rewind();
            foreach (ABSSequentiable item in items)
            {
                Tween tween = item as Tween;
                if (tween != null)
                    tween.isComplete = false;
            }
        }

        internal override void DoKill()
        {
            if (!active)
                return;
            base.DoKill();
            foreach (ABSSequentiable item in items)
            {
                Tween tween = item as Tween;
                if (tween != null)
                    tween.DoKill();
            }
        }
    }

    internal sealed class SequenceCallback : ABSSequentiable
    {
        internal TweenCallback callback;
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class ABSSequentiable
    {
        // Start time inside the sequence the item belongs to.
        internal float sequencedPosition;
    }

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        private readonly DOGetter<T1> getter;
        private readonly DOSetter<T1> setter;
        private readonly float duration;
        // Gives the value to set for start value, end value and progress 0..1.
        private readonly Func<T2, T2, float, T1> lerp;
        private T2 startValue;
        private T2 endValue;
        private bool started;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T2, T2, float, T1> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override float Duration
        {
            get { return duration; }
        }

        internal override void Render(float from, float to)
        {
            if (!started)
            {
                // The stand-in's tweeners always have T1 == T2.
                startValue = (T2)(object)getter();
                started = true;
            }
            setter(lerp(startValue, endValue, duration > 0 ? to / duration : 1));
        }

        internal override bool TargetMissing()
        {
            UnityEngine.Object unityObject = target as UnityEngine.Object;
            return !ReferenceEquals(unityObject, null) && unityObject == null;
        }

        internal override void SetFrom()
        {
            T2 current = (T2)(object)getter();
            setter(lerp(endValue, endValue, 1));
            endValue = current;
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }

    public struct VectorOptions
    {
    }

    public struct ColorOptions
    {
    }

    public struct NoOptions
    {
    }
}
