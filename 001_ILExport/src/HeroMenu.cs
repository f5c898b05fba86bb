/*
 * Keeps a red dot on the hero button in step with HeroMgr.TestRedPoint. It checks at start and
 * again on each property, resource, equipment or login command, and clicking opens the hero list.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;
public class HeroMenu : BaseMenu
{

    void Start()
    {
        // Commands are registered in Start, not Awake, so none of them is handled before Start
        // runs.
        this.RegistCmd(CMDDef.Prop_UpdateBatch);
        this.RegistCmd(CMDDef.Prop_Update);
        this.RegistCmd(CMDDef.Prop_Remove);
        this.RegistCmd(CMDDef.Player_SourceChanged);
        this.RegistCmd(CMDDef.EquipMgr_Update);
        this.RegistCmd(CMDDef.EquipMgr_Remove);
        this.RegistCmd(CMDDef.PlayerLogin);

        // Gets the dot with these offsets; HandlerCmd later gets it by gameObject alone.
        var redPoint = RedPointEx.Get(gameObject, new Vector3(1, 0.5f, -5), new Vector3(1, 0.5f, -5));
        redPoint.EnablePoint = Player.Instance.HeroMgr.TestRedPoint();
    }

    public override void ChooseMenu(int page, params object[] args)
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.HeroListWindow, HeroListWindow.TYPE_DEFAULT);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == CMDDef.Prop_UpdateBatch ||
            cmd == CMDDef.Prop_Update ||
            cmd == CMDDef.Prop_Remove ||
            cmd == CMDDef.Player_SourceChanged ||
            cmd == CMDDef.EquipMgr_Update ||
            cmd == CMDDef.EquipMgr_Remove||
            cmd == CMDDef.PlayerLogin
            )
        {
            var redPoint = RedPointEx.Get(gameObject);
            redPoint.EnablePoint = Player.Instance.HeroMgr.TestRedPoint();
        }
    }
}
