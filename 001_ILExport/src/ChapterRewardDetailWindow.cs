/*
 * Chapter chest window for one ChapterMapData that is passed in before it opens: it lists every
 * reward of the chapter and sends the claim request. A successful reply closes the window.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 章节宝箱：显示章节通关奖励，通关且未领取时可领取
/// </summary>
public class ChapterRewardDetailWindow : UIWindow
{
    [SerializeField]
    protected ScrollRect m_scrollView = null;
    [SerializeField]
    protected UIButton m_reciveBtn = null;

    private ChapterMapData m_data;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        m_reciveBtn.onClick.AddListener(Onclick_Recive);
    }

    protected override void Start()
    {
        base.Start();
        // Start reads m_data, so SetInitParams must have supplied it by this point.
        titleText.text = m_data.Name;
        AwardData award = m_data.Award;
        if (award != null)
        {
            List<IDataDisplayIcon> list = award.GetAllAward();
            for (int i = 0; i < list.Count; i++)
            {
                ActivityAwardIcon.Create(m_scrollView.content, list[i], 0.7f, false, true);
            }
        }
        UpdateState();
    }

    private void UpdateState()
    {
        // The button works only for a passed chapter whose reward exists and has not been claimed
        // yet, and otherwise it is greyed out.
        bool canRecive = m_data.Pass && !m_data.IsRecived && m_data.Award != null;
        m_reciveBtn.interactable = canRecive;
        m_reciveBtn.SetGray(!canRecive);
    }

    private void Onclick_Recive()
    {
        new RqtChapterGetPassAward(m_data).Exec();
    }

    /// <summary>
    /// args[0] 为 ChapterMapData
    /// </summary>
    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        m_data = args[0] as ChapterMapData;
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        // Only a claim reply with code 0 closes the window, so a failed claim leaves it open.
        if (requester is RqtChapterGetPassAward && requester.Code == 0)
        {
            // 奖励已由 ChapterMapData.Recive 发放并展示
            Close();
        }
    }
}
