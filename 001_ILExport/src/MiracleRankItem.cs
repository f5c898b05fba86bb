/*
 * Displays one row of the miracle ranking list by filling three Text fields: rank, name and score.
 * Setting OtherRank redraws the row right away, using either the Other* or the Last* fields of the
 * data depending on IsLast, so IsLast must be set first. Setting myRank redraws the row as the
 * local player's own entry, with the name taken from Player.Instance. A rank of 100 or more is
 * shown as a capped "100+" label instead of the number.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

/// <summary>
/// 神遗之境 排行榜数据
/// </summary>
public class MiracleRankItem : MonoBehaviour
{
    [SerializeField]
    protected Text rank = null;
    [SerializeField]
    protected Text name = null;
    [SerializeField]
    protected Text num = null;

    /// <summary>
    /// 数据是否为最后一条
    /// </summary>
    public bool IsLast
    {
        get;
        set;
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public MapMiracleOtherRankData OtherRank
    {
        set
        {
            _OtherRank = value;
            // Redraws as soon as the value is stored, so UpdateInfo reads the new value through
            // the getter.
            UpdateInfo();
        }
        get
        {
            return _OtherRank;
        }
    }

    public MapMiracleOtherRankData myRank
    {
        set
        {
            _MyRank = value;
            SetMyRank();
        }
        get
        {
            return _MyRank;
        }
    }

    void SetMyRank()
    {
        // Caps the display, so MyRank 150 shows the 100+ label and MyRank 42 shows 42. Both paths
        // pass through Language.Trans, unlike UpdateInfo, which writes plain strings.
        if (myRank.MyRank >= 100)
        {
            rank.text = Language.Trans("##10630", "100 +");
        }
        else
        {
            rank.text = Language.Trans("##10630", myRank.MyRank);
        }

        // The name comes from the local player, not from the rank data.
        name.text = Language.Trans("##10630", Player.Instance.Name);
        num.text = myRank.MyIntegral.ToString();
    }

    public void SetMyRank(MapMiracleOtherRankData rank)
    {
        myRank = rank;
    }

    public void SetData(bool b, MapMiracleOtherRankData otherRank)
    {
        // The flag is assigned before OtherRank because the OtherRank setter calls UpdateInfo at
        // once, and UpdateInfo branches on IsLast. Swapping the two lines would draw the row with
        // the previous flag.
        IsLast = b;
        OtherRank = otherRank;
    }

    private MapMiracleOtherRankData _OtherRank;
    private MapMiracleOtherRankData _MyRank;

    /// <summary>
    /// 更新显示
    /// </summary>
    private void UpdateInfo()
    {
        // When IsLast is true the row shows OtherRank, OtherName and OtherIntegral; otherwise it
        // shows LastRank, LastName and LastIntegral. In both cases a rank of 100 becomes "100+"
        // and 99 becomes "99".
        if (IsLast)
        {
            if (OtherRank.OtherRank >= 100)
            {
                rank.text = "100+";
            }
            else
            {
                rank.text = OtherRank.OtherRank.ToString();
            }
            // Appending "" turns a null name into an empty string.
            name.text = OtherRank.OtherName + "";
            num.text = OtherRank.OtherIntegral.ToString();
        }
        else
        {
            if (OtherRank.LastRank >= 100)
            {
                rank.text = "100+";
            }
            else
            {
                rank.text = OtherRank.LastRank.ToString();
            }

            name.text = OtherRank.LastName + "";
            num.text = OtherRank.LastIntegral.ToString();
        }
    }
}
