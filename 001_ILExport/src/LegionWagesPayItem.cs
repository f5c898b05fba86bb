/*
 * Drives one row of the wage split: a slider whose value is the percentage of the total wages
 * given to one group, capped at _maxRatio. Subclasses set _maxRatio in their Start before calling
 * base.Start, which applies it as the slider maximum. Setting TotalWages or MemberCount calls
 * UpdateState. That either locks the row when the total is 0 or reruns OnSliderChanged, which
 * recomputes the per-person wage, refreshes the texts and raises OnChanged.
 */
using Core;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 军团工资单项
/// </summary>
public class LegionWagesPayItem : MonoBehaviour
{
    /// <summary>
    /// 军团成员数量
    /// </summary>
    [SerializeField]
    protected Text _uiMemberCount;
    /// <summary>
    /// 人均工资
    /// </summary>
    [SerializeField]
    protected RichText _uiPerPersonWages;
    /// <summary>
    /// 滑动条
    /// </summary>
    [SerializeField]
    protected UISlider _uiSlider;
    /// <summary>
    /// 工资增加按钮
    /// </summary>
    [SerializeField]
    protected UIImage _uiAddButton;
    /// <summary>
    /// 工资减少按钮
    /// </summary>
    [SerializeField]
    protected UIImage _uiRedButton;
    /// <summary>
    /// 比例调整文本
    /// </summary>
    [SerializeField]
    protected Text _uiRatio;
    /// <summary>
    /// 工资总额
    /// </summary>
    protected int _totalWages = 0;
    /// <summary>
    /// 最大比例
    /// </summary>
    protected int _maxRatio = 0;
    /// <summary>
    /// 成员数量
    /// </summary>
    protected int _memberCount = 0;
    /// <summary>
    /// 单人工资
    /// </summary>
    protected int _perWages = 0;
    /// <summary>
    /// 滑动条改变调
    /// </summary>
    public Action<LegionWagesPayItem, float> OnChanged;
    /// <summary>
    /// 工资总额
    /// </summary>
    public int TotalWages
    {
        get
        {
            return _totalWages;
        }
        set
        {
            _totalWages = value;
            UpdateState();
        }
    }
    /// <summary>
    /// 成员数量
    /// </summary>
    public int MemberCount
    {
        get
        {
            return _memberCount;
        }
        set
        {
            _memberCount = value;
            UpdateState();
        }
    }
    /// <summary>
    /// 滑动条的值
    /// </summary>
    public float Value
    {
        get
        {
            return _uiSlider.value;
        }
        set
        {
            _uiSlider.value = value;
        }
    }
    /// <summary>
    /// 人均工资
    /// </summary>
    public int PerWages
    {
        get
        {
            return _perWages;
        }
    }
    /// <summary>
    /// 唤醒
    /// </summary>
    protected void Awake()
    {
        _uiRedButton.GetComponent<Clickable>().OnClick.AddListener(OnClickRedButton);
        _uiAddButton.GetComponent<Clickable>().OnClick.AddListener(OnClickAddButton);
    }
    /// <summary>
    /// 开始
    /// </summary>
    protected virtual void Start()
    {
        _uiSlider.onValueChanged.AddListener(OnSliderChanged);
        // _maxRatio is read only here, so a subclass must set it before calling this method.
        _uiSlider.maxValue = _maxRatio;
        _uiRatio.text = Language.Trans("##LegionWages_MaxRatio", _maxRatio);
    }
    /// <summary>
    /// 更新状态
    /// </summary>
    protected void UpdateState()
    {
        _uiMemberCount.text = _memberCount.ToString();
        /// 如果工资为0，禁用滚动条
        if (_totalWages == 0)
        {
            // With no wages to split, both buttons are greyed and stop taking raycasts, and the
            // slider is disabled; the per-person text keeps its last value.
            _uiRedButton.SetGray(true);
            _uiRedButton.raycastTarget = false;
            _uiAddButton.SetGray(true);
            _uiAddButton.raycastTarget = false;
            _uiSlider.enabled = false;
        }
        else
        {
            _uiSlider.enabled = true;
            // Reusing the slider handler recomputes the per-person wage for the new total or
            // member count and notifies the owner.
            OnSliderChanged(_uiSlider.value);
        }
    }
    /// <summary>
    /// 滑动条循环
    /// </summary>
    /// <param name="value"></param>
    protected void OnSliderChanged(float value)
    {
        UpdateState_Buttons();
        float sliderValue = _uiSlider.value;
        // The slider value is a percentage of the total, truncated to an int: a total of 1000 at
        // 30 gives 300.
        int totalValue = (int)(_totalWages * (double)(sliderValue / 100f));
        // The group's share is split with integer division, e.g. 300 over 4 members is 75 each and
        // 300 over 7 is 42; with no members a different message shows the whole share.
        if (_memberCount > 1)
        {
            _perWages = totalValue / _memberCount;
            _uiPerPersonWages.text = Language.Trans("##LegionWages_PerPerson", _perWages);
        }
        else if (_memberCount == 1)
        {
            _perWages = totalValue;
            _uiPerPersonWages.text = Language.Trans("##LegionWages_PerPerson", _perWages);
        }
        else
        {
            _perWages = 0;
            _uiPerPersonWages.text = Language.Trans("##LegionWages_NoHaveMemberTip", totalValue);
        }
        // This replaces the max-ratio text set in Start with the group's total share.
        _uiRatio.text = totalValue.ToString();
        OnChanged?.Invoke(this, sliderValue);
    }
    /// <summary>
    /// 更新按钮状态
    /// </summary>
    protected void UpdateState_Buttons()
    {
        // Each button is greyed and stops taking raycasts once the slider reaches its end of the
        // range.
        if (_uiSlider.value <= _uiSlider.minValue)
        {
            _uiRedButton.SetGray(true);
            _uiRedButton.raycastTarget = false;
        }
        else
        {
            _uiRedButton.SetGray(false, true);
            _uiRedButton.raycastTarget = true;
        }
        if (_uiSlider.value >= _uiSlider.maxValue)
        {
            _uiAddButton.SetGray(true);
            _uiAddButton.raycastTarget = false;
        }
        else
        {
            _uiAddButton.SetGray(false, true);
            _uiAddButton.raycastTarget = true;
        }
    }
    /// <summary>
    /// 点击增加按钮
    /// </summary>
    public void OnClickAddButton()
    {
        // Steps the slider by one percentage point.
        ++_uiSlider.value;
    }
    /// <summary>
    /// 点击减少按钮
    /// </summary>
    public void OnClickRedButton()
    {
        --_uiSlider.value;
    }
}
