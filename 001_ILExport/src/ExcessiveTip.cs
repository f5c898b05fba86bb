/*
 * Shows a randomly chosen localized tip from AppCfg.ExcessiveTipLangSids and then calls ShowTip
 * again through Repeat, so the tip keeps changing.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战场超量提示
/// </summary>
public class ExcessiveTip : MonoBehaviour
{
    [SerializeField] protected Text uiTip;

    protected void Awake()
    {
        if (uiTip == null)
        {
            uiTip = GetComponent<Text>();
        }
    }

    protected void Start()
    {
        ShowTip(0);
    }

    /// <summary>
    /// 显示下一条循环提示
    /// </summary>
    protected void ShowTip(int index)
    {
        // The index argument is not used; each call draws a new random entry from the id array
        // instead.
        uiTip.text = Language.Trans("##" + AppCfg.ExcessiveTipLangSids[(int)(Random.value * AppCfg.ExcessiveTipLangSids.Length)]);
        //非无限循环
        this.Repeat(Random.value * 2f + 2f, 1, (i) => ShowTip(i));
        return;
    }
}
