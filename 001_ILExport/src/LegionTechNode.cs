/*
 * A clickable node in the legion tech tree that shows one LegionTech. Assigning Tech or IsLight
 * redraws it, and while the tech is locked the background is grayed and the level text is emptied.
 * Clicking opens the level-up prompt for the tech.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class LegionTechNode : AbstractLegionTechNode
{
    [SerializeField]
    protected UIImage _uiBackground;
    [SerializeField]
    protected UIImage _uiIcon;
    [SerializeField]
    protected Text _uiName;
    [SerializeField]
    protected Text _uiLevel;

    protected bool _isLight = true;

    /// <summary>
    /// Setting IsLight only triggers a redraw, because UpdateState never reads _isLight.
    /// </summary>
    public override bool IsLight
    {
        get
        {
            return _isLight;
        }
        set
        {
            _isLight = value;
            UpdateState();
        }
    }

    protected LegionTech _tech;
    public LegionTech Tech
    {
        get
        {
            return _tech;
        }
        set
        {
            _tech = value;
            UpdateState();
        }
    }


    /// <summary>
    /// 刷新显示状态
    /// </summary>
    protected void UpdateState()
    {
        if (_tech.IsUnlock())
        {
            _uiBackground.SetGray(false);
            // The level text passes the current and max level to the ##1243 format, for example 3
            // and 10.
            _uiLevel.text = Language.Trans("##1243", _tech.Level, _tech.MaxLevel);
        }
        else
        {
            _uiBackground.SetGray(true);
            _uiLevel.text = "";
        }
        _uiName.text = _tech.Name;
        _uiIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(_tech.Icon);
    }

    public void OnClick()
    {
        LegionTechLevelUpPrompt.Show(_tech);
    }
}
