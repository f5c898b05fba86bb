/*
 * Displays one hero status property as a row: its description, current value, the gain to its next
 * value, and two progress bars scaled against a per-type maximum. Setting Property redraws
 * everything through UpdateInfo, and Create instantiates the prefab and assigns the property in
 * one step.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Core;

public class HeroPropertyItem : MonoBehaviour
{
    [SerializeField]
    protected Text nameTxt;
    [SerializeField]
    protected ProgressBar currentProgress = null;
    [SerializeField]
    protected ProgressBar nextProgress = null;
    [SerializeField]
    protected Text valueTxt;
    [SerializeField]
    protected Text nextValueTxt;
    [SerializeField]
    protected Image background = null;

    private StatusProperty m_property;
    public StatusProperty Property
    {
        set
        {
            m_property = value;
            UpdateInfo();
        }
        get { return m_property; }
    }

    public void EnableBackground(bool b)
    {
        background.enabled = b;
    }

    private void UpdateInfo()
    {
        nameTxt.text = StatusProperty.GetDescription(m_property.Type);
        int c = m_property.Value;
        int n = m_property.NextValue;
        // Zero is printed plainly, while other values use "N0" group separators; e.g. 12345
        // becomes "12,345" under an English culture.
        if (c == 0)
        {
            valueTxt.text = c.ToString();
        }
        else
        {
            valueTxt.text = c.ToString("N0");
        }

        // The gain n - c is shown only when the next value differs; equal values clear the text.
        if (c != n)
        {
            nextValueTxt.text = Language.Trans("##10056", (n - c).ToString("N0"));
        }
        else
        {
            nextValueTxt.text = "";
        }

        if (m_property.Type == StatusPropertyType.Prosperity)
        {
            // Prosperity hides the whole bar container by disabling the current bar's parent, so
            // no maximum is looked up for it.
            currentProgress.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            // The config data is read as flat pairs of type id and maximum, which is why the loop
            // steps by two. A type not listed keeps the 100000 default; e.g. a value of 25000 then
            // fills a quarter of the bar.
            int[] maxs = CommonConfig.GetConfig(CommonCfgType.HERO_PROPERITY_MAX).Datas;
            int max = 100000;
            for (int i = 0; i < maxs.Length; i += 2)
            {
                if (maxs[i] == (short)m_property.Type)
                {
                    max = maxs[i + 1];
                    break;
                }
            }

            currentProgress.Percent = c * 1.0f / max;
            nextProgress.Percent = n * 1.0f / max;
        }
    }

    public static HeroPropertyItem Create(StatusProperty property)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hero/HeroPropertyItem.prefab");
        HeroPropertyItem item = go.GetComponent<HeroPropertyItem>();
        item.Property = property;
        return item;
    }
}
