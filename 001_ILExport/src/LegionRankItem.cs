/*
 * Draws one row of a legion ranking list. A recycled list passes a LegionRankItemMessage to
 * SetLoopItemData, and assigning RankMsg redraws the row at once. The rank decides whether an icon
 * sprite or a bitmap-font number is shown. The rank type picks which member statistic fills the
 * count text. LegionRankItemMessage only carries rank, member and rank type, and nothing can
 * change them after construction.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class LegionRankItem : MonoBehaviour, ILoopIItem
{
    [SerializeField]
    private Image rankIcon = null;
    [SerializeField]
    private BMPFont_S bMPFont = null;
    [SerializeField]
    private PlayerHeadPhoto headPhoto = null;
    [SerializeField]
    private Text nameTxt = null;
    [SerializeField]
    private Text countTxt = null;

    /// <summary>
    /// The rank number is appended to this prefix, so rank 2 loads the sprite named pb_rank_02.
    /// </summary>
    private const string iconName = "pb_rank_0";//rank 0-3

    private LegionRankItemMessage _rankMsg;

    public LegionRankItemMessage RankMsg
    {
        set
        {
            _rankMsg = value;
            UpdateUI();
        }
        get
        {
            return _rankMsg;
        }
    }

    void UpdateUI()
    {
        // Ranks below 4 show an icon sprite instead of a number, and the bitmap font text is then
        // cleared.
        if(RankMsg.Rank < 4)
        {
            rankIcon.gameObject.SetActive(true);
            bMPFont.Text = string.Empty;
            rankIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(iconName + RankMsg.Rank);
        }
        else
        {
            rankIcon.gameObject.SetActive(false);
            bMPFont.Text = RankMsg.Rank.ToString();
        }
        headPhoto.SetData(RankMsg.Member.PlayerHead, RankMsg.Member.PlayerID);
        // The name line combines the player's own legion short name with the member's name through
        // a translated format.
        nameTxt.text = Language.Trans("##14309", Player.Instance.LegionMgr.Self.ShortName, RankMsg.Member.PlayerName);

        // Counts use {0:N0}, which adds group separators, so 12345 shows as 12,345 under an
        // English culture. Any rank type other than these three leaves countTxt unchanged.
        if(RankMsg.RankType == LegionRankType.LastWeekTecDonate)
        {
            countTxt.text = string.Format("{0:N0}", RankMsg.Member.LastWeekTecDonateHonor);
        }
        else if(RankMsg.RankType == LegionRankType.TecDonate)
        {
            countTxt.text = string.Format("{0:N0}", RankMsg.Member.WeekTecDonateHonor);
        }
        else if(RankMsg.RankType == LegionRankType.Fight)
        {
            countTxt.text = string.Format("{0:N0}", RankMsg.Member.Development);
        }
    }

    public RectTransform GetMyRectTransform()
    {
        return transform as RectTransform;
    }

    public void SetLoopItemData(object data)
    {
        // The setter performs the whole redraw, so this assignment is the complete update for a
        // reused row.
        RankMsg = data as LegionRankItemMessage;
    }
}

public class LegionRankItemMessage
{
    private int _rank;
    private LegionMember _member;
    private LegionRankType _rankType;

    /// <summary>
    /// 排名
    /// </summary>
    public int Rank { get { return _rank; } }
    /// <summary>
    /// 军团成员
    /// </summary>
    public LegionMember Member { get { return _member; } }

    public LegionRankType RankType { get { return _rankType; } }

    /// <summary>
    /// With this constructor, rank stays 0, member stays null and the rank type keeps its default
    /// value.
    /// </summary>
    public LegionRankItemMessage()
    {

    }

    public LegionRankItemMessage(int rank, LegionMember legionMember, LegionRankType type)
    {
        _rank = rank;
        _member = legionMember;
        _rankType = type;
    }
}
