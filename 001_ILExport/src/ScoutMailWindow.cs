/*
 * Lays out a scouting report as vertical sections: a title block, an optional message, the scouted
 * resources and the defending army. Each section is placed directly below the one placed before
 * it, and m_previousLayout tracks that last section, so sections must be laid out in display
 * order. The army section shows more as the mail's Level rises: heroes above 0, soldiers above 1
 * and equipment above 3. After layout, the scroll content height is set from the bottom of the
 * last section.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class ScoutMailWindow : UIWindow
{

    [SerializeField] protected ScrollRect m_contentScroll;
    [Header("下面是标题属性")]
    [SerializeField]protected RectTransform m_titleTsf;
    [SerializeField]protected Image m_icon;
    [SerializeField]protected Text m_titleTxt;
    [SerializeField]protected UIButton m_pointTxtBtn;
    [SerializeField]protected Text m_dateTxt;
    [SerializeField]protected Text m_infoTxt;



    [Header("下面是资源")]
    [SerializeField]protected RectTransform m_resourceTsf;
    [SerializeField]protected RectTransform m_resourceContent;

    [Header("下面部队")]
    [SerializeField]protected RectTransform m_defenseTsf;
    [SerializeField]protected Text m_heroNameTxt;
    [SerializeField]protected List<HeroHeadItem> m_heroHeads;
    [SerializeField]protected List<UIImage> stars;
    [SerializeField]protected UIImage xxMark;
    [SerializeField]protected List<HeroEquipItem> m_equips;
    [SerializeField]protected List<MailSoldierItem> m_soldiers;

    [SerializeField]protected Text m_noFightTxtTip;

    private ScoutMail m_mail;

    private RectTransform m_previousLayout;

    protected override void Start()
    {
        titleText.text = m_mail.Title;
        UpdateDisplay();
    }

    private void UpdateDisplay()
    {
        m_icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_mail.Icon);
        m_titleTxt.text = m_mail.Title;
        m_pointTxtBtn.Text = Language.Trans("##1270", m_mail.Local.x, m_mail.Local.y);
        m_dateTxt.text = m_mail.GetDate();

        // A shown message becomes the first link of the layout chain, with its height fitted to
        // the text; when it is hidden, m_previousLayout stays null and the next section anchors to
        // the title block.
        if (!string.IsNullOrEmpty(m_mail.Message))
        {
            m_infoTxt.text = m_mail.Message;
            m_previousLayout = m_infoTxt.transform as RectTransform;
            Vector2 v = m_previousLayout.sizeDelta;
            v.y = m_infoTxt.preferredHeight;
            m_previousLayout.sizeDelta = v;
        }
        else
        {
            m_infoTxt.gameObject.SetActive(false);
        }

        UpdateResourceDisplay();
        UpdateDefendArmy();

        // Height is the last section's bottom edge below the content top; it is at least 1130, and
        // 70 of padding is added only above that. For example, a 400-high section at y -900 gives
        // 1300, which becomes 1370, while a bottom at 800 becomes 1130.
        float height = m_previousLayout.sizeDelta.y + (-m_previousLayout.anchoredPosition.y);
        height = height < 1130 ? 1130 : height + 70;
        Vector2 tmp = m_contentScroll.content.sizeDelta;
        tmp.y = height;
        m_contentScroll.content.sizeDelta = tmp;

    }

    private void UpdateResourceDisplay()
    {
        List<IDataDisplayIcon> list = m_mail.GetResource();

        for (int i = 0; i < list.Count; i++)
        {
            AwardItem.Create(list[i]).transform.SetParent(m_resourceContent, false);
        }

        // Forcing the layout rebuild gives the resource block its final size before the next
        // section is placed below it.
        LayoutRebuilder.ForceRebuildLayoutImmediate(m_resourceContent);
        DoLayout(m_resourceTsf);
    }

    private void UpdateDefendArmy()
    {
        // Without a defense, the whole army panel (xxMark's parent) is hidden and the no-fight tip
        // is shown; at Level 0 nothing is filled and xxMark stays visible.
        if (!m_mail.IsDefense)
        {
            ((xxMark.transform.parent) as RectTransform).gameObject.SetActive(false);
            m_noFightTxtTip.gameObject.SetActive(true);
        }
        else if(m_mail.Level != 0) 
        {
            if (m_mail.Level > 0)
            {
                xxMark.gameObject.SetActive(false);
                // Leaders holds three values per hero slot, with the hero ID first and its quality
                // level second; an ID of 0 hides that head.
                ushort[] leaders = m_mail.Leaders;
                Hero display = null;

                for (int i = 0; i < m_heroHeads.Count; i++)
                {
                    if(leaders[i*3] == 0)
                    {
                        m_heroHeads[i].gameObject.SetActive(false);
                        continue;
                    }
                    Hero hero = BaseConfig<Hero, HeroFactory>.CreateEntity(leaders[i * 3]);
                    hero.QualityLevel = (byte)leaders[i * 3 + 1];
                    // Name and stars come from the first leader; a zero id in the first slot
                    // leaves display null, and the name blank with no stars.
                    if (i == 0) display = hero;
                    m_heroHeads[i].Hero = hero;
                }

                m_heroNameTxt.text = display != null ? display.Name : string.Empty;
                // Up to five stars are shown, one for each point of the first leader's t_Rating.
                for (int i = 0; i < 5; i++)
                {
                    stars[i].gameObject.SetActive(display != null && i < display.t_Rating);
                }
            }
            if(m_mail.Level > 1)
            {
                List<Soldier> list = m_mail.Soldiers;
                for (int i = 0; i < m_soldiers.Count; i++)
                {
                    // Empty soldier entries in the list hide their slot instead of drawing it.
                    if (list[i] != null)
                    {
                        m_soldiers[i].UpdateDisplay(list[i]);
                    }
                    else
                    {
                        m_soldiers[i].gameObject.SetActive(false);
                    }
                }
            }
            if(m_mail.Level > 3)
            {
                List<HeroEquip> list = m_mail.Equips;
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] != null)
                    {
                        m_equips[i].EquipData = list[i];
                    }
                    else
                    {
                        // An empty equipment entry resets its slot to type i + 1 and redraws it.
                        m_equips[i].Type = (byte)(i + 1);
                        m_equips[i].UpdateDisplay();
                    }
                }
            }
        }

        DoLayout(m_defenseTsf);
    }

    private void DoLayout(RectTransform tsf)
    {
        // The first placed section sits below the title block with offset -25; later sections sit
        // below the previous one with -5.
        if (m_previousLayout == null)
        {
            RelativeCoord.SameRelative(tsf, m_titleTsf, new Vector3(0.5f, 0.5f, 0f), new Vector3(0f, 1f, -25f));
        }
        else
        {
            RelativeCoord.SameRelative(tsf, m_previousLayout, new Vector3(0.5f, 0.5f, 0f), new Vector3(0f, 1f, -5f));
        }

        m_previousLayout = tsf;
    }

    public void DeleteBtnClick()
    {
        // Deletion goes ahead only when NoDrawed is true; otherwise a tip is shown and the window
        // stays open.
        if (!m_mail.NoDrawed)
        {
            TipsCoontrol.Show(Language.Trans("##1268"), 24);
            return;
        }

        new RqtDeleteMails(m_mail).Exec();
        Close();
    }

    public void PointButtonClick()
    {
        MapManager.Instance.EnterMap(m_mail.Local);
        UIManager.Instance.CloseAllWindows();
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        m_mail = (ScoutMail)args[0];

        Vector2Int local = m_mail.Local;
        // Extra arguments 1 and 2, when given, replace the mail's coordinates and must be boxed
        // ints for the casts to succeed.
        if (args.Length > 1)
        {
            local.x = (int)args[1];
            local.y = (int)args[2];

            m_mail.Local = local;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ResourceManager.Instance.UnloadFile(Key.path);
    }
}
