/*
 * Image-based progress bar that either jumps to a clamped percent or animates toward a target. The
 * animation can run forward or reverse and can wrap around the ends a given number of times.
 * Animation runs through a zero-delay timer from TimerComponent. Any new PercentTo or a set of
 * Percent stops the running animation first. A Listener receives progress, lap end and completion
 * events.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : TimerComponent
{
    private uint times = 0;
    private bool isReverse = false;
    private bool isProgress = false;
    private float percent = 0;
    private float duration = 1;

    public System.Action<ProgressBar, ProgressEvent, float> Listener;

    private Image bar;
    private Image Bar
    {
        get
        {
            if (this.bar == null)
            {
                this.bar = this.gameObject.GetComponent<Image>();
            }
            return this.bar;
        }
    }

    public float Percent
    {
        get { return this.percent; }
        set
        {
            // Setting the value directly cancels any animation, then clamps it to 0..1.
            this.StopProgress();

            if(value < 0)
            {
                value = 0;
            }
            else if(value > 1)
            {
                value = 1;
            }
            this.Bar.fillAmount = this.percent = value;
        }
    }

    public float ExpectPercent { get; private set; }

    public float Duration
    {
        get { return this.duration; }
        set
        {
            // Zero or negative durations become 1, so OnProgress never divides by zero.
            value = value <= 0 ? 1 : value;
            this.duration = value;
        }
    }

    void Awake()
    {
        Bar.fillAmount = this.percent;
    }


    public void PercentTo(float expercent, uint times = 0, bool isReverse = false)
    {
        this.StopProgress();
        this.isReverse = isReverse;

        if (expercent < 0)
        {
            expercent = 0;
        }
        else if (expercent > 1)
        {
            expercent = 1;
        }

        if (isReverse)
        {
            // A target behind the current value in the movement direction needs one more lap.
            // Example: forward from 0.8 to 0.3 runs to 1, wraps to 0, then stops at 0.3.
            this.times = expercent > this.percent ? times + 1 : times;
        }
        else
        {
            this.times = expercent < this.percent ? times + 1 : times;
        }
        this.ExpectPercent = expercent;
        this.isProgress = true;
        // The tick is registered through UpdateTime, so StopProgress can end it with StopAllTime.
        this.UpdateTime(0, OnProgress);
    }

    private void OnProgress(float interval)
    {

        // Each tick moves by interval over duration. Example: duration 2 and interval 0.5 moves by
        // 0.25.
        this.percent += interval / duration * (isReverse ? -1 : 1);

        if (this.times != 0)
        {
            if(isReverse ? percent > 0 : percent < 1)
            {
                if (this.Listener != null)
                {
                    this.Listener(this, ProgressEvent.ON_PROGRESS, percent);
                }
            }
            else
            {
                this.times--;
                // Passing an end wraps to the opposite end; the overshoot is discarded. The
                // terminal event then reports 1 when going forward and 0 in reverse.
                this.percent = isReverse ? 1 : 0;
                if (this.Listener != null)
                {
                    this.Listener(this, ProgressEvent.ON_TERMINAL, 1 - percent);
                }
            }
        }
        else
        {
            if(isReverse ? percent > this.ExpectPercent : percent < this.ExpectPercent)
            {
                if (this.Listener != null)
                {
                    this.Listener(this, ProgressEvent.ON_PROGRESS, percent);
                }
            }
            else
            {
                // The final step snaps exactly onto the target before stopping and reporting
                // completion.
                this.percent = this.ExpectPercent;
                this.StopProgress();
                if (this.Listener != null)
                {
                    this.Listener(this, ProgressEvent.COMPLETE_PROGRESS, percent);
                }
            }
        }

        this.Bar.fillAmount = this.percent;
    }

    void StopProgress()
    {
        if (!this.isProgress)
            return;
        // StopAllTime cancels every timer this component holds, not only the progress tick.
        this.StopAllTime();
        this.isProgress = false;
    }
}
