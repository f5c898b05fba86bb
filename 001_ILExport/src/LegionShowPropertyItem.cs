/*
 * One row of the property loop list used by LegionShowPropertyWindow. Assigning ItemMsg, directly
 * or through SetLoopItemData, immediately redraws the time and description text, with no
 * background striping.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegionShowPropertyItem : MonoBehaviour, ILoopIItem
{
    [SerializeField]
    private Image itemBg = null;
    [SerializeField]
    private Text timeTxt = null;
    [SerializeField]
    private Text desTxt = null;

    private LegionPropertyItemMessage _msg;
    public LegionPropertyItemMessage ItemMsg
    {
        set
        {
            _msg = value;
            UpdateUI();
        }
        get
        {
            return _msg;
        }
    }

    void UpdateUI()
    {
        // The cast expects a LegionPropertyDetailMessage; any other message type gives null here.
        LegionPropertyDetailMessage msg = ItemMsg.Msg as LegionPropertyDetailMessage;
        // A difference of 10 or less between server time and msg.Time uses key ##14169. Anything
        // larger fills key ##14172 with the formatted duration.
        string strInitTime = ServerDateSync.Instance.ServerUTC - msg.Time > 10 ? Core.Language.Trans("##14172",
            Number2StringUtils.Number2TimeString(ServerDateSync.Instance.ServerUTC - msg.Time)): Core.Language.Trans("##14169");
        timeTxt.text = strInitTime;
        desTxt.text = msg.DescMsg();
    }
    public RectTransform GetMyRectTransform()
    {
        return this.transform as RectTransform;
    }
    public void SetLoopItemData(object data)
    {
        ItemMsg = data as LegionPropertyItemMessage;
    }
}
