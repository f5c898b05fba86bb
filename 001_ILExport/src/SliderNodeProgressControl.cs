/*
 * Draws a fill bar with markers at threshold values and marks each marker full once the value
 * reaches it. Awake caches the bar width, empties the fill and lays out markers from the
 * serialized datas. Create or SetNodes replace datas and lay the markers out again. Setting Value
 * clamps it to [minValue, maxValue], and UpdateValue recomputes the fill and marker states. In
 * proportional mode both marker position and fill are value / maxValue. In equidistant mode
 * markers are evenly spaced and the fill comes from ProgressUtils.GetPercent.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;

public class SliderNodeProgressControl : MonoBehaviour {
    
    [SerializeField]
    private UIImage slider_Bar = null;

    [SerializeField]
    private float[] datas = null;

    [SerializeField]
    private float minValue = 0;
    [SerializeField]
    private float maxValue = 500;
    [SerializeField]
    private bool equidistance = false;

    private List<SliderNodeItem> nodeItems;
    private float barWidth;
    private float value;

    void Awake()
    {
        nodeItems = new List<SliderNodeItem>();
        // The bar width is read once here, so later size changes of the bar do not move the
        // markers.
        barWidth = slider_Bar.rectTransform.sizeDelta.x;

        slider_Bar.fillAmount = 0;
        UpdateSliderNode(equidistance);
    }

    private void UpdateSliderNode(bool equidistance)
    {
        this.equidistance = equidistance;
        if (datas == null || datas.Length == 0)
            return;
        for (int i = 0; i < datas.Length; i++)
        {
            SliderNodeItem item;
            // Existing markers are reused; when the array gets shorter, the extra markers are
            // destroyed.
            if (i < nodeItems.Count)
            {
                item = nodeItems[i];
            }
            else
            {
                item = SliderNodeItem.Create();
                nodeItems.Add(item);
            }
            float value = datas[i];
            item.Value = value;
            // Even spacing example: with barWidth 400 and four nodes, markers sit at 0, 133.3,
            // 266.7 and 400.
            if (equidistance)
            {
                (item.transform as RectTransform).anchoredPosition = new Vector2(barWidth / (datas.Length - 1) * i, 0);
            }
            else
            {
                // Proportional example: with maxValue 500 and barWidth 400, a node of 250 sits at
                // x = 200.
                float percent = value * 1f / maxValue;
                (item.transform as RectTransform).anchoredPosition = new Vector2(barWidth * percent, 0);
            }
            // Passing false to SetParent keeps the anchoredPosition just set, relative to this
            // control.
            item.transform.SetParent(transform, false);
        }
        for (int i = nodeItems.Count - 1; i >= datas.Length; i--)
        {
            Destroy(nodeItems[i].gameObject);
            nodeItems.RemoveAt(i);
        }
    }

    private void UpdateValue()
    {
        float percent = 1;
        if (equidistance)
        {
            int index;
            // Even spacing does not match value / maxValue, so the fill is taken from GetPercent
            // over the node values.
            percent = ProgressUtils.GetPercent(this.value, out index, datas);
        }
        else
        {
            // For example, a value of 250 with maxValue 500 fills half the bar.
            percent = (this.value * 1f / maxValue);
        }
        slider_Bar.fillAmount = percent;
        for (int i = 0; i < nodeItems.Count; i++)
        {
            SliderNodeItem item = nodeItems[i];
            if (item.Value <= value)
            {
                item.IsFull = true;
            }
        }
    }

    // Use this for initialization
    void Start () {
	}

    public static SliderNodeProgressControl Create(float[] nodes,bool equidistance = false)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>(
            "UPrefabs/Common/SliderProgree/SliderNodeProgressControl.prefab", null, false);
        SliderNodeProgressControl progress = obj.GetComponent<SliderNodeProgressControl>();
        progress.datas = nodes;
        progress.UpdateSliderNode(equidistance);
        return progress;
    }

    public void SetNodes(float[] nodes, bool equidistance = false)
    {
        // Null or empty arrays are ignored, and the current markers stay in place.
        if (nodes == null || nodes.Length == 0)
            return;
        this.datas = nodes;
        UpdateSliderNode(equidistance);
    }

	
	public float Value
    {
        get
        {
            return value;
        }
        set
        {
            // Clamping example: with min 0 and max 500, -20 becomes 0 and 600 becomes 500, and
            // then the bar refreshes.
            this.value = value < minValue ? minValue : value;
            this.value = this.value > maxValue ? maxValue : this.value;
            UpdateValue();
        }
    }
}
