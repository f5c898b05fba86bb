/*
 * Daily chest detail window: the BoxItem passed in before it opens gives the score shown as the
 * title and the award sid whose rewards fill the scroll list.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 参谋部日常宝箱详情：BoxItem 传入自身，显示该宝箱的奖励与所需积分
/// </summary>
public class DailyRewardDetailWindow : UIWindow
{
    [SerializeField]
    protected ScrollRect m_scrollView = null;

    private BoxItem m_box;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        base.Start();
        // The title shows the chest's required score as a number, not a name.
        titleText.text = m_box.BoxItemIntegral.ToString();
        // The award config is loaded from the box's sid, and each reward in it becomes one icon.
        List<IDataDisplayIcon> list = AwardData.CreateEntity(m_box.BoxAwardSid).GetAllAward();
        for (int i = 0; i < list.Count; i++)
        {
            ActivityAwardIcon.Create(m_scrollView.content, list[i], 0.7f, false, true);
        }
    }

    /// <summary>
    /// args[0] 为 BoxItem
    /// </summary>
    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // Start reads m_box, so this has to run before it. A value that is not a BoxItem gives
        // null here.
        m_box = args[0] as BoxItem;
    }
}
