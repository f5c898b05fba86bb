/*
 * Displays one ranking category card: its name and icon from RankType, plus the first-place entry
 * as a head or legion flag with name and value. Setting Rank redraws the card, and clicking opens
 * the ranking list window for that category type.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class RankTypeItem : MonoBehaviour
{
    /// <summary>
    /// 军团图标对象
    /// </summary>
    [SerializeField]
    private GameObject legionFlagObj = null;
    /// <summary>
    /// 用户头像框对象
    /// </summary>
    [SerializeField]
    private GameObject playerHeadObj = null;
    /// <summary>
    /// 军团图标控件
    /// </summary>
    [SerializeField]
    private LegionFlagView flag = null;
    /// <summary>
    /// 用户头像框控件
    /// </summary>
    [SerializeField]
    private PlayerHeadPhoto head = null;
    /// <summary>
    /// 榜类名
    /// </summary>
    [SerializeField]
    private UIText rankName = null;
    /// <summary>
    /// 名次第一的玩家名字
    /// </summary>
    [SerializeField]
    private UIText firstName = null;
    /// <summary>
    /// 名次第一的玩家的值
    /// </summary>
    [SerializeField]
    private UIText firstValue = null;
    /// <summary>
    /// 提示
    /// </summary>
    [SerializeField]
    private GameObject tip = null;
    /// <summary>
    /// 信息
    /// </summary>
    [SerializeField]
    private GameObject info = null;
    /// <summary>
    /// 左侧图标
    /// </summary>
    [SerializeField]
    private UIImage rankIcon = null;

    private IRankData _rank;

    /// <summary>
    /// 榜类型
    /// </summary>
    public ushort Type
    {
        get;
        private set;
    }
    public int Index
    {
        get;
        private set;
    }
    /// <summary>
    /// 排行数据
    /// </summary>
    public IRankData Rank
    {
        get { return _rank; }
        set
        {
            _rank = value;
            Refresh();
        }
    }

    //刷新数据
    private RankTypeItem Refresh()
    {
        RankType rankType = RankType.CreateEntity(Type);
        rankName.text = rankType.Name;
        // The low bit of Type chooses the picture: odd types show a player head and even ones a
        // legion flag.
        if ((Type & 1) == 1)
        {
            playerHeadObj.SetActive(true);
            legionFlagObj.SetActive(false);
        }
        else
        {
            playerHeadObj.SetActive(false);
            legionFlagObj.SetActive(true);
        }
        if (Rank == null)
        {
            tip.SetActive(true);
            // With no entry, the tip shows ##8308 for odd types and ##8309 for even ones, and the
            // info block is hidden.
            if ((Type & 1) == 1)
            {
                tip.GetComponent<UIText>().text = Language.Trans("##8308");
            }
            else
            {
                tip.GetComponent<UIText>().text = Language.Trans("##8309");
            }
            info.SetActive(false);
        }
        else
        {
            tip.SetActive(false);
            if (Rank.IsPersonal)
            {
                head.SetData(Rank.Head, Rank.Id);
            }
            else
            {
                flag.Data = Rank.Flag;
            }
            firstName.text = Rank.Name;

            firstValue.text = (Rank.Value == 0) ? "0" : Rank.Value.ToString("N0");
            Sprite iconS = rankType.Icon;
            // A null icon leaves the sprite already on the image in place.
            if(iconS != null)
            {
                rankIcon.sprite = iconS;
            }

        }
        return this;
    }

    public void Click()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.RankListWindow, Type);
    }

    public static RankTypeItem Create(Transform parent, ushort type,IRankData data)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Rank/RankTypeItem.prefab", null, false);
        go.transform.SetParent(parent, false);
        RankTypeItem item = go.GetComponent<RankTypeItem>();
        // Type is set before Rank because the Rank setter calls Refresh, which reads Type.
        item.Type = type;
        item.Rank = data;
        return item;
    }
}
