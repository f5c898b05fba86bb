using UnityEngine;
using Core;
using UnityEngine.UI;
public class HeroMenu : BaseMenu
{

    void Start()
    {
        // Commands are registered in Start, not Awake, so events before Start do not refresh the
        // red dot.
        this.RegistCmd(CMD.PROP_UPDATEBATCH);
        this.RegistCmd(CMD.PROP_UPDATE);
        this.RegistCmd(CMD.PROP_REMOVE);
        this.RegistCmd(CMD.PLAYER_SOURCECHANGED);
        this.RegistCmd(CMD.EQUIP_UPDATE);
        this.RegistCmd(CMD.EQUIPMGR_REMOVE);
        this.RegistCmd(CMD.PLAYER_LOGIN);

        // Creates the red dot with its offsets; later updates fetch it without offsets.
        var redPoint = RedPointEx.Get(gameObject, new Vector3(1, 0.5f, -5), new Vector3(1, 0.5f, -5));
        redPoint.EnablePoint = Player.Instance.HeroMgr.TestRedPoint();
    }

    public override void ChooseMenu(int page, params object[] args)
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.HeroListWindow);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        // Any item, equipment, resource or login change re-tests hero red-dot conditions.
        if (cmd == CMD.PROP_UPDATEBATCH ||
            cmd == CMD.PROP_UPDATE ||
            cmd == CMD.PROP_REMOVE ||
            cmd == CMD.PLAYER_SOURCECHANGED ||
            cmd == CMD.EQUIP_UPDATE ||
            cmd == CMD.EQUIPMGR_REMOVE||
            cmd == CMD.PLAYER_LOGIN
            )
        {
            var redPoint = RedPointEx.Get(gameObject);
            redPoint.EnablePoint = Player.Instance.HeroMgr.TestRedPoint();
        }
    }
}
