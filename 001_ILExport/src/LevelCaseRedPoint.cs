/*
 * Shows the red point when the player's level case exists and can be used. It rechecks on each of
 * the four registered building and prop commands and unregisters them on destroy.
 */
using Core;

public class LevelCaseRedPoint : RedPointEx, ICmdReceiver
{
    private void Start()
    {
        this.RegistCmd("Building_BuildComplete", false);
        this.RegistCmd("Building_BuildCompleteByCoin", false);
        this.RegistCmd("Prop_UpdateBatch", false);
        this.RegistCmd("Prop_Remove", false);
        var lvCase = Player.Instance.PropMgr.GetLevelCase();
        EnablePoint = lvCase != null && lvCase.CanUse();
    }
    public void HandlerCmd(string cmd, params object[] args)
    {
        var lvCase = Player.Instance.PropMgr.GetLevelCase();
        EnablePoint = lvCase != null && lvCase.CanUse();
    }
    private void OnDestroy()
    {
        this.UnRegistAllCmd();
    }
}
