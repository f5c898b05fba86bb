/*
 * Renders one recent war row for the loop list. SetLoopItemData casts the data to LegionMessage,
 * and the setter redraws the elapsed time and description.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class RecentWarItem : MonoBehaviour, ILoopIItem {

    [SerializeField]
    private Text timeTxt = null;

    [SerializeField]
    private Text warTxt = null;

    private LegionMessage _legionMsg;

    public LegionMessage LegionMsg
    {
        set
        {
           _legionMsg = value;
           UpdateDisplay();
        }
        get
        {
            return _legionMsg;
        }
    }

    private void UpdateDisplay()
    {
        LegionWarMessage warMsg = LegionMsg as LegionWarMessage;
        // The data must be a LegionWarMessage. Elapsed server time above 10, such as 11, shows the
        // formatted interval; 10 or less shows the fixed ##14169 text.
        string msg = ServerDateSync.Instance.ServerUTC - warMsg.Time > 10? Language.Trans("##14172", Number2StringUtils.Number2TimeString(ServerDateSync.Instance.ServerUTC - warMsg.Time)) : Language.Trans("##14169");
        timeTxt.text = msg ;
        warTxt.text = warMsg.DescMsg();
    }

    public RectTransform GetMyRectTransform()
    {
        return transform as RectTransform;
    }

    public void SetLoopItemData(object data)
    {
        LegionMsg = data as LegionMessage;
    }
}
