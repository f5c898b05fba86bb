/*
 * Builds the heading row of one rank-reward block from a prefab. The text comes either from a
 * RankAward's Name or from a rank range translated into a sentence.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排名描述
/// </summary>
public class RankAwardTitleItem : MonoBehaviour {

    [HeaderAttribute("排名描述")]
    [SerializeField]
    private UIText title = null;

    public string Title
    {
        get { return title.text; }
        set
        {
            title.text = value;
        }
    }
    /// <summary>
    /// 生成模板
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public static RankAwardTitleItem Create(Component parent,RankAward data)
    {
        // The prefab is loaded synchronously under the parent's transform, and its heading is set
        // straight to the award's name.
        RankAwardTitleItem component = ResourceManager.Instance.InstantiateSync("UPrefabs/Window/Award/RankAwardTitleItem.prefab",parent.transform).GetComponent<RankAwardTitleItem>();
        component.title.text = data.Name;
        return component;
    }
    /// <summary>
    /// 生成模板
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public static RankAwardTitleItem Create(Component parent, int min,int max)
    {
        RankAwardTitleItem component = ResourceManager.Instance.InstantiateSync("UPrefabs/Window/Award/RankAwardTitleItem.prefab", parent.transform).GetComponent<RankAwardTitleItem>();
        // If max is greater than min, the range text shows both numbers, so (1,3) gives a range.
        // If max equals min, as with (4,4), a single-rank text is used instead.
        if (max>min)
        {
            component.title.text = Language.Trans("##8508",min,max);
        }
        else
        {
            component.title.text = Language.Trans("##8507",min);
        }
        return component;
    }
}
