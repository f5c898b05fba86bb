/*
 * Bubble that passes its clicks to the assigned opera house location, and does nothing while
 * Location is null.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// 玫瑰气泡相应脚本
/// </summary>
public class RoseBubble : MonoBehaviour
{
    public OperaHouseLocation Location{ set; get; }

    public void OnClick()
    {
        Location?.OnClick();
    }
}
