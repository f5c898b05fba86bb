/*
 * Lists the month card rows of one MonthCard activity. SetActivity casts the activity and assigns
 * it, and the setter rebuilds the list: it clears the container, then creates one MonthCardItem
 * per target. When an RqtGetMonthCard comes back with a non-zero Code, the rows are rebuilt so a
 * refused claim gets a working button again.
 */
using UnityEngine;
using Core;

public class MonthCardPanel : CommonActivityPanel
{
    public override ushort ActivitySid
    {
        get
        {
            // Reports 0 until a MonthCard has been set.
            return monthCard == null ? (ushort)0 : monthCard.Sid;
        }
    }

    [SerializeField]
    RectTransform m_itemPanel = null;

    public MonthCard MonthCard
    {
        get { return monthCard; }
        set
        {
            monthCard = value;
            UpdateDisplay();
        }
    }

    MonthCard monthCard = null;

    void UpdateDisplay()
    {
        // The clear runs before the null check, so setting null empties the list.
        UIUtils.ClearAll(m_itemPanel);

        if (monthCard == null)
            return;

        var targets = monthCard.Targets;

        foreach(var tar in targets)
        {
            MonthCardItem.Create(m_itemPanel,tar);
        }



    }

    public override void SetActivity(ActivityType activity)
    {
        // An activity of another type yields null here, which leaves the panel empty.
        MonthCard = activity as MonthCard;
    }


    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        // A refused claim leaves its row's button disabled, so the rows are drawn again.
        if (requester is RqtGetMonthCard && requester.Code != 0)
            UpdateDisplay();
    }

    public static MonthCardPanel Create()
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/MonthCard/MonthCardPanel.prefab");
        MonthCardPanel card = go.GetComponent<MonthCardPanel>(); 

        return card;
    }
}
