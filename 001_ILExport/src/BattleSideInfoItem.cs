/*
 * Fills one side (attacker or defender) of a battle report: player name, map coordinate, leader
 * heads, main hero name and stars, and soldier rows. SetData stores the side so the coordinate
 * button can later jump to its point. A no-fight side shows only the name and a tip.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class BattleSideInfoItem : MonoBehaviour
{
    [SerializeField] protected Text m_playerNameTxt;
   [SerializeField] protected UIButton m_pointButtonTxt;
    [SerializeField] protected Text m_heroNameTxt;
    [SerializeField] protected List<HeroHeadItem> m_leadItems;
    [SerializeField] protected List<UIImage> stars;
    [SerializeField] protected Text m_expTxt;
    [SerializeField] protected List<MailSoldierItem> m_soldiers;
    [SerializeField] protected Text m_noFightTxtTip;

    BattleSideData bdata;

    public void PointTextButtonClick()
    {
        MapManager.Instance.EnterMap((Vector2)bdata.Point);
        UIManager.Instance.CloseAllWindows();
    }

    public void SetExp(int value)
    {
        m_expTxt.text = Language.Trans("##1285", value);
    }

    /// <summary>
    /// Leaders packs three ushort values per head slot: index i*3 is the hero ID and i*3+1 the
    /// quality level. A zero ID leaves that slot unset.
    /// </summary>
    public void SetData(BattleSideData data, bool isFight = true)
    {
        bdata = data;
        m_pointButtonTxt.Text = Language.Trans("##1270", data.Point.x, data.Point.y);
        m_playerNameTxt.text = data.PlayerName;
        // Returns before any hero or soldier is filled, so a no-fight side shows only the player
        // name and the tip.
        if (!isFight)
        {
            m_pointButtonTxt.transform.parent.gameObject.SetActive(false);
            m_noFightTxtTip.gameObject.SetActive(true);
            m_heroNameTxt.text = "";
            return;
        }
        ushort[] temp = data.Leaders;
        Hero mainHero = null;
        for (int i = 0; i < m_leadItems.Count; i++)
        {
            // Each head is greyed when this side lost, including slots with no hero.
            m_leadItems[i].GetComponent<UIImage>().SetGray(!data.IsWin, true);
            if (temp[i*3] == 0)
            {
                continue;
            }
            Hero hero = BaseConfig<Hero, HeroFactory>.CreateEntity(temp[i * 3]);
            hero.QualityLevel = (byte)temp[i * 3 + 1];
            if (i == 0)
            {
                mainHero=hero ;
            }
            m_leadItems[i].Hero= hero;
        }
        // If slot 0's hero ID is zero, mainHero stays null and the hero name is left blank.
        m_heroNameTxt.text = mainHero != null ? mainHero.Name : "";

        // Shows one star per rating point, up to five. For example, rating 3 shows stars 0–2 and
        // hides 3 and 4. Visible stars are greyed on a loss.
        for (int i = 0; i < 5; i++)
        {
            if (mainHero == null || i + 1 > mainHero.t_Rating)
            {
                stars[i].gameObject.SetActive(false);
            }
            else
            {
                if(!data.IsWin)
                    stars[i].SetGray(true,true);
            }
        }

        SoldierReport[] report = data.Report;
        // Reads one report entry per soldier slot, and hides slots whose Sid is 0.
        for (int i = 0; i < m_soldiers.Count; i++)
        {
            if(report[i].Sid == 0)
            {
                m_soldiers[i].gameObject.SetActive(false);
            }
            else
            {
                m_soldiers[i].UpdateDisplay(report[i],data.IsWin);
            }
        }
    }
}
