/*
 * One row of the log list: it takes a level and message pair from the list controller, colors the
 * text by level and shows the message.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

#pragma warning disable 0649

public class LogInfoItem : MonoBehaviour, ILoopIItem
{
    [SerializeField]
    private Text txt = null;

    public RectTransform GetMyRectTransform()
    {
        return transform as RectTransform;
    }
    public void SetLoopItemData(object data)
    {
        Pair<LogInfoCache.LogLevel, string> p = data as Pair<LogInfoCache.LogLevel, string>;
        // Any level other than normal and warning falls to the default case and is drawn in red.
        switch (p.Key)
        {
            case LogInfoCache.LogLevel.normal:
                txt.color = Color.white;
                break;
            case LogInfoCache.LogLevel.warning:
                txt.color = Color.yellow;
                break;
            default:
                txt.color = new Color32(255, 67, 67, 255);
                break;
        }
        txt.text = p.Value;
        // Rebuilds the text layout at once, so its size matches the new message when the row is
        // placed.
        LayoutRebuilder.ForceRebuildLayoutImmediate(txt.transform as RectTransform);
    }
}
