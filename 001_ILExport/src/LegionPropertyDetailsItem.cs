/*
 * Renders one row of the property-detail loop list. The list calls SetLoopItemData, and assigning
 * ItemMsg immediately calls UpdateUI, which writes a relative time, a description and an
 * alternating background.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegionPropertyDetailsItem : MonoBehaviour,ILoopIItem
{
    [SerializeField]
    private Image itemBg = null;
    [SerializeField]
    private Text timeTxt = null;
    [SerializeField]
    private Text desTxt = null;

    private LegionPropertyItemMessage _msg;

    void Start()
    {

    }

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
        // Msg must be a LegionPropertyDetailMessage. For any other type the cast yields null, and
        // the next line fails on it.
        LegionPropertyDetailMessage msg = ItemMsg.Msg as LegionPropertyDetailMessage;
        // If the difference between server time and msg.Time is 10 or less, the text uses key
        // ##14169. Above 10, key ##14172 is filled with that difference formatted as a duration.
        string strInitTime = ServerDateSync.Instance.ServerUTC - msg.Time > 10 ? Core.Language.Trans("##14172",
            Number2StringUtils.Number2TimeString(ServerDateSync.Instance.ServerUTC - msg.Time)): Core.Language.Trans("##14169");
        timeTxt.text = strInitTime;
        desTxt.text = msg.DescMsg();

        // The background shows on odd ranks only, so ranks 1, 3 and 5 get it while 2 and 4 do not,
        // which produces striping.
        itemBg.gameObject.SetActive(ItemMsg.Rank%2 !=0);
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
