/*
 * A tap-to-close prompt that lists the star conditions of one chapter battle, with each row lit
 * according to the battle's earned star level. The static Show loads the prefab and fills it from
 * the player's battle manager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 关卡星级条件说明：各星的达成条件，已得星数以内的点亮，点击关闭
/// </summary>
public class ChapterStarInfoPrompt : UIPrompt, IPointerClickHandler
{
    [SerializeField]
    protected ChapterBattleStarDesc[] m_descArr = null;

    private void SetData(ChapterBattleData battle)
    {
        string[] descList = battle.GetStarDescription();
        // The prefab has a fixed number of rows. Rows past the description count are hidden, and
        // descriptions past the row count are not shown.
        for (int i = 0; i < m_descArr.Length; i++)
        {
            if (i < descList.Length)
            {
                // Every row gets the star level along with its text, and the row decides for
                // itself whether it is lit.
                m_descArr[i].SetData(battle.StarLevel, descList[i]);
            }
            else
            {
                m_descArr[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Close();
    }

    /// <summary>
    /// 显示关卡 battleSid 的星级条件
    /// </summary>
    public static void Show(ushort battleSid)
    {
        var prompt = UIPrompt.Show("UPrefabs/Window/ChapterBattle/ChapterStarInfoPrompt.prefab") as ChapterStarInfoPrompt;
        // The battle is looked up by sid in the player's chapter battle manager before the rows
        // are filled.
        prompt.SetData(Player.Instance.ChapterBattleMgr.GetBattle(battleSid));
    }
}
