/*
 * Building label that shows a name and a level line, refreshing on each "ServerTime" command and
 * resizing itself to fit the wider text.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class HomeBuildingLabel_Level : HomeBuildingLabel
{
    [SerializeField]
    protected Text uiLevel = null;

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("ServerTime");
    }

    /// <summary>
    /// A level above zero is shown through "##5006" with the level as its argument; zero or below
    /// shows the unlock text instead.
    /// </summary>
    public override void UpdateState()
    {
        uiName.text = _data.Name;
        if (_data.Level > 0)
        {
            this.uiLevel.text = Language.Trans("##5006",_data.Level);
        }
        else
        {
            this.uiLevel.text = Language.Trans("##Ms_BuildingUnlock");
        }

        // Width is the larger padded text width, but never below _minWidth; height is kept.
        // Example: name 80, level 120, paddings 10 each, min 100 gives 140.
        RectTransform rt = this.transform as RectTransform;
        rt.sizeDelta = new Vector2(Mathf.Max(this.uiName.preferredWidth + this._paddingLeft + this._paddingRight, this.uiLevel.preferredWidth + this._paddingLeft + this._paddingRight, this._minWidth), rt.sizeDelta.y);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if(cmd == "ServerTime")
        {
            this.UpdateState();
        }
    }
}
