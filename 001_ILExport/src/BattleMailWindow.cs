/*
 * Shows one PvP battle report and builds a vertically stacked scroll page from it: header,
 * message, awards, battle result and support troops. Sections are placed one under another through
 * m_previousLayout, which always holds the last placed RectTransform. UpdateDisplay then sizes the
 * scroll content from the bottom of that section. Buttons delete the report, jump to the map
 * coordinate, or request a replay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Core;
public class BattleMailWindow : UIWindow
{
    //顶层
    [SerializeField] protected ScrollRect m_contentScroll;
    //每部分根节点

    [Header("下面是标题属性")]
    [SerializeField] protected RectTransform m_titleTsf;
    [SerializeField] protected Image m_icon;               //战报图片
    [SerializeField] protected Text m_titleTxt;            //战报title
    [SerializeField] protected UIButton m_pointButtonTxt;       //战报坐标
    [SerializeField] protected Text m_dateTxt;             //时间
    [SerializeField] protected Text m_infoTxt;             //战报文字说明

    [Header("下面是奖励层属性")]
    [SerializeField] protected RectTransform m_awardTsf;
    [SerializeField] protected ScrollRect m_awardScroll;
    [SerializeField] protected RectTransform m_awardContent;

    [Header("下面是战斗层属性")]
    [SerializeField] protected RectTransform m_battleTsf;
    [SerializeField] protected Sprite m_winSprite;
    [SerializeField] protected Sprite m_loseSprite;
    [SerializeField] protected Image m_titleImg;           //胜负标志
    [SerializeField] protected Button m_replayBtn;         //重播
    [SerializeField] protected BattleSideInfoItem m_attacker; //攻击方
    [SerializeField] protected BattleSideInfoItem m_defenser; //防御方

    [Header("下面是援军部队层")]
    [SerializeField] protected RectTransform m_supportTsf;
    [SerializeField] protected List<MailSupportSoldierItem> m_supportSoldiers;

    BattlePVPMail m_mail;
    /// <summary>
    /// Bottom-most section placed so far; DoLayout anchors the next section under it.
    /// </summary>
    RectTransform m_previousLayout;

    /// <summary>
    /// SetInitParams must run first, since m_mail is read here.
    /// </summary>
    protected override void Start()
    {
        titleText.text = m_mail.Title;
        UpdateDisplay();
    }
    /// <summary>
    /// 显示总方法
    /// </summary>
    void UpdateDisplay()
    {
        m_icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_mail.Icon);
        m_titleTxt.text = m_mail.Title;
        Vector2Int point= m_mail.GetLocal();
        m_pointButtonTxt.Text= Language.Trans("##1270",point.x,point.y);
        m_dateTxt.text = m_mail.GetDate();

        if (!string.IsNullOrEmpty(m_mail.Message))
        {
            m_infoTxt.text = m_mail.Message;
            // When a message exists, the text box is resized to its preferred height and becomes
            // the first anchor for the sections below.
            m_previousLayout = m_infoTxt.transform as RectTransform;
            Vector2 tempsize = m_previousLayout.sizeDelta;
            tempsize.y = m_infoTxt.preferredHeight;
            m_previousLayout.sizeDelta= tempsize;
        }
        else
        {
            m_infoTxt.gameObject.SetActive(false);
        }

        //更新奖励区
        UpdateAwardDisplay();
        //更新战斗区
        UpdateBattleDisplay();
        //更新援军区
        UpdateSupportDisplay();        

        // Content height is the bottom of the last placed section, plus 70 of padding, or at least
        // the screen height minus 150. Example: with a screen height of 1334, fh is 1184. A bottom
        // at 900 is below 1114, so the content gets 1184. A bottom at 1200 gives 1270.
        float currenth = m_previousLayout.sizeDelta.y + -m_previousLayout.anchoredPosition.y;
        float fh = UIManager.Instance.CurrentFloatResolution.y - 150;          //上面150
        currenth = currenth < fh-70 ? fh : currenth+70; //下面70
        Vector2 tempsize2 = m_contentScroll.content.sizeDelta;
        tempsize2.y = currenth;
        m_contentScroll.content.sizeDelta = tempsize2;
    }
    /// <summary>
    /// 更新奖励区
    /// </summary>
    void UpdateAwardDisplay()
    {
        //显示奖励物品
        List<IDataDisplayIcon> aList = m_mail.GetAllAward();
        // Without awards the whole award section is hidden and takes no place in the stack.
        if (aList.Count > 0)
        {
            for (int j = 0; j < aList.Count; j++)
            {
                AwardItem.Create(aList[j]).transform.SetParent(m_awardContent, false);
            }

            // Forces the layout to rebuild now, so m_awardContent.sizeDelta reflects the newly
            // added icons before its width is checked.
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_awardContent);
            // Content wider than 680 widens the scroll content so it can scroll horizontally;
            // otherwise horizontal scrolling is switched off.
            if (m_awardContent.sizeDelta.x > 680)
            {
                Vector2 tempsize = m_awardScroll.content.sizeDelta;
                tempsize.x =m_awardContent.sizeDelta.x;
                m_awardScroll.content.sizeDelta = tempsize;
            }
            else
            {
                m_awardScroll.horizontal = false;
            }

            RelativeCoord.InnerRelative(m_awardContent, m_awardScroll.content, new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0));
            DoLayout(m_awardTsf);
        }
        else
        {
            m_awardTsf.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 更新战斗区
    /// </summary>
    void UpdateBattleDisplay()
    {
        //显示战斗信息
        if (m_mail.IsWin())
            m_titleImg.sprite = m_winSprite;
        else
            m_titleImg.sprite = m_loseSprite;

        // Replay is hidden for report type 2 and when no fight took place.
        if (m_mail.ReportType == 2||!m_mail.IsFight)
        {
            m_replayBtn.gameObject.SetActive(false);
        }

        m_attacker.SetData(m_mail.Attacker);
        if(m_mail.Award!=null)
            m_attacker.SetExp(m_mail.Award.GetHeroExp(m_mail.Attacker.Leaders[0]));
        else
            m_attacker.SetExp(0);

        // IsFight is passed on so the defender side can show its no-fight state.
        m_defenser.SetData(m_mail.Defender, m_mail.IsFight);
        DoLayout(m_battleTsf);
    }
    /// <summary>
    /// 更新援军区
    /// </summary>
    void UpdateSupportDisplay()
    {
        if (m_mail.Support != null)
        {
            SoldierReport[] temp = m_mail.Support;
            // Fills one slot per support report and hides the extra slots. For example, 3 reports
            // and 5 slots fill slots 0–2 and hide slots 3 and 4.
            for (int i = 0; i < m_supportSoldiers.Count; i++)
            {
                if (i + 1 > temp.Length)
                {
                    m_supportSoldiers[i].gameObject.SetActive(false);
                }
                else
                {
                    m_supportSoldiers[i].SetData(temp[i]);
                }
            }
        }
        else
        {
            m_supportTsf.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Places tsf under the previous section, or under the title with a -25 value when nothing has
    /// been placed yet. It then records tsf, so the calls must happen in top-to-bottom order.
    /// </summary>
    void DoLayout(RectTransform tsf)
    {
        if (m_previousLayout == null)
            RelativeCoord.SameRelative(tsf, m_titleTsf, new Vector3(0.5f, 0.5f, 0), new Vector3(0, 1, -25));
        else
            RelativeCoord.SameRelative(tsf, m_previousLayout, new Vector3(0.5f, 0.5f, 0), new Vector3(0, 1,-10));
        m_previousLayout = tsf;
    }

    public void DeleteBtnClick()
    {
        // A mail with undrawn items is kept and only a tip is shown.
        if (m_mail.NoDrawed)
        {
            //警告不能删除，有道具没有领取
            TipsCoontrol.Show(Language.Trans("##1268"), 24);
        }
        else
        {
            new RqtDeleteMails(m_mail).Exec();
            // The window closes as soon as the request is sent, without waiting for the reply.
            Close();
        }
    }
    public void ShareBtnClick()
    {
        TipsCoontrol.Show("功能未实现", 24);
    }
    public void PointTextButtonClick()
    {
        MapManager.Instance.EnterMap((Vector2)m_mail.GetLocal());
        UIManager.Instance.CloseAllWindows();
    }
    public void ReplayButtonClick()
    {
        // Your own reports are replayed by mail alone; other reports also send the source ID.
        if (m_mail.GetSourceID() == Player.Instance.UserID)
        {
            new RqtReplayBattle(m_mail).Exec();
        }
        else
        {
            new RqtReplayBattle(m_mail.GetSourceID(), m_mail).Exec();
        }
    }
    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        m_mail = (BattlePVPMail)args[0];
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Releases the resource at Key.path when the window is destroyed.
        ResourceManager.Instance.UnloadFile(Key.path);
    }
}
