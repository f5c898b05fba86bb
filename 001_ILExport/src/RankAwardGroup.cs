/*
 * Builds one group in a ranking rewards list: a title row, then one wide icon row per award, with
 * the group's height set to fit them. Setting RankAwardData directly, through Create, or through
 * SetLoopItemData from a looping list clears every child of content and rebuilds them. The min/max
 * overload instead builds a title from a rank range and adds rows without clearing, so it fits
 * only a freshly created item.
 */
using UnityEngine;
using Core;

public class RankAwardGroup : MonoBehaviour,ILoopIItem
{
    /// <summary>
    /// Height of one title row. Together with iconHeight it gives the group height; for example, 3
    /// awards give 65 + 115 × 3 = 410.
    /// </summary>
    const float titleHeight = 65;   //标题高度
    const float iconHeight = 115;   //图标高度
    [SerializeField] Transform content = null;  //内容
    RankAward rankAwardData;
    public RankAward RankAwardData
    {
        get { return rankAwardData; }
        set
        {
            rankAwardData = value;
            UpdateDisplay();
        }
    }

    void UpdateDisplay()
    {
        // Destroy is deferred to the end of the frame, so the old children still exist while the
        // new ones are being added.
        for (int i = content.childCount - 1; i >= 0; i--)
        {
            Destroy(content.GetChild(i).gameObject);
        }
        if (RankAwardData != null)
        {
            // Existing children are cleared above, so setting the data again rebuilds the title and rows.
            RankAwardTitleItem.Create(content, RankAwardData);
            var tempAwardList = RankAwardData.Award.GetAllAward();
            RectTransform rect = transform as RectTransform;
            if (tempAwardList != null)
            {
                foreach (var item in tempAwardList)
                {
                    RankAwardIconItem.CreateWide(content, item);
                }
                // One title plus N rows; for example, 2 awards give 65 + 230 = 295.
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, titleHeight + iconHeight * tempAwardList.Count);
            }
            else
            {
                // A null award list still leaves a group as tall as one title row.
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, titleHeight);
            }
        }
    }
    /// <summary>
    /// Adds the range title and the rows on top of whatever content already holds. The height is
    /// rewritten for each row and ends at titleHeight + iconHeight × count.
    /// </summary>
    void UpdateDisplay(int min, int max,AwardData  award)
    {
            RankAwardTitleItem.Create(content,min,max);
            var tempAwardList = award.GetAllAward();
            RectTransform rect = transform as RectTransform;
                foreach (var item in tempAwardList)
                {
                    RankAwardIconItem.CreateWide(content, item);
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, titleHeight + iconHeight * tempAwardList.Count);
            }
    }

    public static RankAwardGroup Create(Component parent,RankAward data)
    {
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Award/AwardGroupItem.prefab");
        var item = obj.GetComponent<RankAwardGroup>();
        item.transform.SetParent(parent.transform, false);
        item.RankAwardData = data;
        return item;
    }
    public static RankAwardGroup Create(Component parent, int min, int max, AwardData award)
    {
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Award/AwardGroupItem.prefab");
        var item = obj.GetComponent<RankAwardGroup>();
        item.transform.SetParent(parent.transform, false);
        item.UpdateDisplay(min,max,award);
        return item;
    }
    /// <summary>
    /// 因切换测试数据方法
    /// </summary>
    public RectTransform GetMyRectTransform()
    {
        return transform as RectTransform;
    }

    /// <summary>
    /// Entry point for the looping list. Data that is not a RankAward becomes null, which clears
    /// content and adds nothing.
    /// </summary>
    public void SetLoopItemData(object data)
    {
        RankAwardData = data as RankAward;
    }
}
