/*
 * Shows a legion flag as three images (frame, emblem and colour) decoded from one packed int.
 * Setting Data to a new value decodes it again and loads the sprites. The Legion_FlagChanged
 * command, registered in Awake, copies the player's own legion flag into Data.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class LegionFlagView : CmdComponent
{
    [SerializeField]
    protected Image _uiColor;
    [SerializeField]
    protected Image _uiFrame;
    [SerializeField]
    protected Image _uiEmblem;

    protected int _data;
    public int Data
    {
        get { return _data; }
        set
        {
            // Assignments equal to the current value are ignored, so the sprites are reloaded only
            // on change.
            if (value != _data)
            {
                _data = value;
                UpdateState();
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("Legion_FlagChanged");
    }

    protected void UpdateState()
    {
        byte flagFrame, flagIcon, flagColor;
        // 0 means no flag is set, so the default IDs 1, 2 and 3 are shown.
        if (_data == 0)
        {
            flagFrame = 1;
            flagIcon = 2;
            flagColor = 3;
        }
        else
        {
            LegionFlagUtils.Decode(_data, out flagFrame, out flagIcon, out flagColor);
        }

        // An ID with no config falls back to the matching default ID, so an unknown frame still
        // draws the image of config 1.
        var configFrame = BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(flagFrame) ?? BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(1);
        var configIcon = BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(flagIcon) ?? BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(2);
        var configColor = BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(flagColor) ?? BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(3);

        var resourceManager = ResourceManager.Instance;
        _uiFrame.sprite = resourceManager.GetAsset<Sprite>(configFrame.Image);
        _uiEmblem.sprite = resourceManager.GetAsset<Sprite>(configIcon.Image);
        _uiColor.sprite = resourceManager.GetAsset<Sprite>(configColor.Image);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Legion_FlagChanged")
        {
            var legionSelf = Player.Instance.LegionMgr.Self;
            Data = legionSelf.Flag;
        }
    }
}
