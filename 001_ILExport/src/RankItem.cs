/*
 * Drives one row of a ranking list: assigning RankData, whether directly, through Create or
 * through SetLoopItemData from a looping list, redraws the row from an IRankData. SetRank chooses
 * between a rank sprite and digit tags, SetHead shows either a player head or a legion flag, and
 * the name and value texts are filled last. HandlerHeadIcon is a separate entry point that fills
 * the same widgets from the local player's or their legion's own data instead of from RankData.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class RankItem : MonoBehaviour, ILoopIItem
{
    /// <summary>
    /// 名次小于4的时候 图标
    /// </summary>
    [SerializeField]
    private UIImage rankIcon = null;

    /// <summary>
    /// 名次大于3，显示的文本数字
    /// </summary>
    [SerializeField]
    private RichText rankTxt = null;

    /// <summary>
    /// 头像
    /// </summary>
    [SerializeField]
    private PlayerHeadPhoto head = null;

    /// <summary>
    /// 军团图标
    /// </summary>
    [SerializeField]
    private LegionFlagView flag = null;

    /// <summary>
    /// 名字
    /// </summary>
    [SerializeField]
    private UIText nameTxt = null;

    /// <summary>
    /// 数值
    /// </summary>
    [SerializeField]
    private UIText valueTxt = null;
    /// <summary>
    /// 标记
    /// </summary>
    [SerializeField]
    private UIImage bg = null;
    /// <summary>
    /// Prefix of the rank sprite asset name; the rank number is appended to it, so rank 2 loads
    /// "pb_rank_02".
    /// </summary>
    const string iconName = "pb_rank_0";

    private IRankData _rankData;
    public IRankData RankData
    {
        get
        {
            return _rankData;
        }
        set
        {
            _rankData = value;
            // Every assignment redraws at once, so all serialized widgets must already be wired
            // when RankData is set.
            UpdateDisplay();
        }
    }
    /// <summary>
    /// 射线响应
    /// </summary>
    public bool Raycast
    {
        // Raycast only controls whether the background image receives pointer hits.
        get { return bg.raycastTarget; }
        set { bg.raycastTarget = value; }
    }
    /// <summary>
    /// 刷新排行数据
    /// </summary>
    private void UpdateDisplay()
    {
        SetRank();
        SetHead();
        nameTxt.text = RankData.Name;
        // N0 adds group separators and no decimals, e.g. 1234567 becomes "1,234,567" in a culture
        // that uses commas.
        valueTxt.text = (_rankData.Value == 0) ? "0" : RankData.Value.ToString("N0");
    }
    /// <summary>
    /// 系统排行数据展示,type 1 = 个人 2 = 军团
    /// </summary>
    public void HandlerHeadIcon(ushort type, int rank,int value)
    {
        // Odd type values take the personal branch and even ones the legion branch, matching 1 =
        // personal and 2 = legion.
        if(type%2 != 0)
        {
            rankIcon.gameObject.SetActive(false);
            flag.gameObject.SetActive(false);
            head.SetData(Player.Instance.HeadPhoto, Player.Instance.UserID);
            if(Player.Instance.LegionMgr.Self == null)
            {
                nameTxt.text = Player.Instance.Name;
            }
            else
            {
                // With a legion, the name comes from translation key ##10703 with the legion short
                // name and the player name as arguments.
                nameTxt.text = Language.Trans("##10703", Player.Instance.LegionMgr.Self.ShortName, Player.Instance.Name);
            }
            valueTxt.text = value.ToString();
        }
        else
        {
            head.gameObject.SetActive(false);
            if(Player.Instance.LegionMgr.Self != null)
            {
                nameTxt.text = Player.Instance.LegionMgr.Self.Name;
                flag.Data = Player.Instance.LegionMgr.Self.Flag;
                valueTxt.text = Player.Instance.LegionMgr.Self.Development.ToString("N0");
            }
        }

        // Any rank up to 3, including 0 or below, uses a sprite; rank 1 loads "pb_rank_01".
        if(rank <= 3)
        {
            rankIcon.gameObject.SetActive(true);
            rankTxt.gameObject.SetActive(false);
            rankIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(string.Concat(iconName, rank));
        }
        else
        {
            rankIcon.gameObject.SetActive(false);
            rankTxt.gameObject.SetActive(true);
            // Ranks 4 to 100 are drawn as digit tags; anything higher gets a fixed tag string
            // instead.
            if (rank <= 100)
            {
                rankTxt.text = Number2Emoji(rank);
                return;
            }
            rankTxt.text = "[^7][^6][^6][^20]";
        }
    }
    /// <summary>
    /// 设置头像
    /// </summary>
    private void SetHead()
    {
        if (RankData.IsPersonal)
        {
            flag.gameObject.SetActive(false);
            head.SetData(RankData.Head, RankData.Id);
        }
        else
        {
            head.gameObject.SetActive(false);
            flag.Data = RankData.Flag;
        }

    }

    public void OnClickHeadPhoto()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.PlayerInfoWindow, _rankData.Id);
    }

    /// <summary>
    /// 排名
    /// </summary>
    private void SetRank()
    {

        // Same threshold as HandlerHeadIcon: ranks below 4 show a sprite and the rest show digit
        // tags.
        if (RankData.Rank < 4)
        {
            rankTxt.gameObject.SetActive(false);
            rankIcon.gameObject.SetActive(true);
            rankIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(string.Concat(iconName, RankData.Rank));
            nameTxt.text = Player.Instance.Name;
        }
        else
        {
            rankIcon.gameObject.SetActive(false);
            rankTxt.gameObject.SetActive(true);
            rankTxt.text = Number2Emoji(RankData.Rank);
        }
    }

    /// <summary>
    /// Maps each decimal digit d to the tag "[^" + (d + 6) + "]", so 42 becomes "[^10][^8]" and 7
    /// becomes "[^13]".
    /// </summary>
    private string Number2Emoji(int number)
    {
        char[] numbers = number.ToString().ToCharArray();
        string result = "";
        foreach (var ch in numbers)
        {
            result += "[^" + (int.Parse(ch.ToString()) + 6) + "]";
        }
        return result;
    }

    public static RankItem Create(Transform parent, IRankData rankData,bool raycast)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Rank/RankItem.prefab", null, false);
        go.transform.SetParent(parent, false);
        RankItem item = go.GetComponent<RankItem>();
        // RankData is assigned before Raycast, and its setter redraws the row immediately.
        item.RankData = rankData;
        item.Raycast = raycast;
        return item;
    }

    public RectTransform GetMyRectTransform()
    {
        return transform as RectTransform;
    }


    public void SetLoopItemData(object data)
    {
        // Assignment goes through the RankData setter, so the row redraws as soon as the looping
        // list hands over its data.
        RankData = data as RankData;
    }
}
