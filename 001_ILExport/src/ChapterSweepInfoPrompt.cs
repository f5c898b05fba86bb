/*
 * A tap-to-close prompt that lists sweep results: for each result it clones a hidden row template
 * that shows the sweep number and that sweep's reward icons.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 扫荡结果：每次扫荡一行，显示次数与该次的奖励，点击关闭
/// </summary>
public class ChapterSweepInfoPrompt : UIPrompt, IPointerClickHandler
{
    [SerializeField]
    protected RectTransform m_content = null;
    [SerializeField]
    protected RectTransform m_itemMode = null;   // 一行：子节点 Index(UIText) 与 Awards(RectTransform)

    private void SetDatas(SweepReultInfo[] infos)
    {
        // The template stays in the content but hidden, so only the clones are shown.
        m_itemMode.gameObject.SetActive(false);
        for (int i = 0; i < infos.Length; i++)
        {
            // Each clone is activated on its own because it copies the template's inactive state.
            RectTransform item = Instantiate(m_itemMode, m_content, false);
            item.gameObject.SetActive(true);
            // The row's children are found by name, so the template must keep child objects named
            // Index and Awards.
            item.Find("Index").GetComponent<UIText>().text = infos[i].Index.ToString();
            List<IDataDisplayIcon> list = infos[i].Award.GetAllAward();
            Transform awards = item.Find("Awards");
            for (int j = 0; j < list.Count; j++)
            {
                // Icons go under the row's Awards child, at the same 0.7 scale used by the other
                // reward windows.
                ActivityAwardIcon.Create(awards, list[j], 0.7f, false, true);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Close();
    }

    public static void Show(SweepReultInfo[] infos)
    {
        var prompt = UIPrompt.Show("UPrefabs/Window/ChapterBattle/ChapterSweepInfoPrompt.prefab") as ChapterSweepInfoPrompt;
        prompt.SetDatas(infos);
    }
}
