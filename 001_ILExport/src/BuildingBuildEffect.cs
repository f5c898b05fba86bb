/*
 * Drives the wooden-frame scaffold animations found on the direct children at Awake, playing them
 * forward to raise the frame and backward to take it down. A positive speed plays a frame forward
 * and a negative speed plays it backward. StartBuild and EndBuild reverse frames already moving
 * the other way, and otherwise only start the bottom or top floor. Listeners on
 * OnWoodenFrameHideComplete are called when an end-trigger frame starts playing backward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class BuildingBuildEffect : MonoBehaviour
{
    protected Action _onWoodenFrameHideComplete;

    /// <summary>
    /// Removing the handler before adding it keeps it from being registered twice, so repeated
    /// subscriptions still fire only once.
    /// </summary>
    public event Action OnWoodenFrameHideComplete
    {
        add {
            _onWoodenFrameHideComplete -= value;
            _onWoodenFrameHideComplete += value;
        }

        remove {
            _onWoodenFrameHideComplete -= value;
        }
    }

    protected List<WoodenFrame> _woodenFrames = new List<WoodenFrame>();

    protected void Awake()
    {
        // Only direct children are scanned, so frames deeper in the hierarchy are not collected.
        foreach (Transform child in transform)
        {
            WoodenFrame frame = child.GetComponent<WoodenFrame>();
            if (frame != null)
            {
                _woodenFrames.Add(frame);
                if (frame.IsEndTrigger)
                {
                    frame.OnAnimationStartEvent += OnWoodenFrameStart;
                }
            }
        }
    }

    public void StartBuild()
    {
        SingletonBehaviour<AudioManager>.Instance.PlaySound("Audio/Buildings/BuildingWoodframe_Start.wav");
        for (int i = 0, imax = _woodenFrames.Count; i < imax; ++i)
        {
            WoodenFrame frame = _woodenFrames[i];
            // A frame currently running backward is turned forward at its current point, and of
            // the remaining frames only bottom-floor frames are started.
            if (frame.Speed < 0)
            {
                frame.Play(1);
            }
            else
            {
                if (frame.IsBottomFloor)
                {
                    frame.Play(1);
                }
            }
        }
    }

    public void EndBuild()
    {
        for (int i = 0, imax = _woodenFrames.Count; i < imax; ++i)
        {
            WoodenFrame frame = _woodenFrames[i];
            // Mirrors StartBuild: frames moving forward are reversed in place, and of the rest
            // only top-floor frames are started.
            if (frame.Speed > 0)
            {
                frame.Play(-1);
            }
            else
            {
                if (frame.IsTopFloor)
                {
                    frame.Play(-1);
                }
            }
        }
    }

    public void JumpBuilding()
    {
        for (int i = 0, imax = _woodenFrames.Count; i < imax; ++i)
        {
            WoodenFrame frame = _woodenFrames[i];
            // Speed 0 with normalized time 1 snaps each frame to the end of its animation and
            // holds it there.
            frame.Play(0, 1);
        }
    }

    protected void OnWoodenFrameStart(MyAnimation ani, string animationName)
    {

        WoodenFrame frame = ani as WoodenFrame;
        // Only end-trigger frames were subscribed in Awake, and the event fires only when such a
        // frame starts playing backward.
        if (frame.Speed < 0.0f)
        {
            _onWoodenFrameHideComplete?.Invoke();
        }
    }
}
