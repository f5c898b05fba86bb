/*
 * Shows a task's awards in two panels: SetInitParams passes the first argument to InitUI as an
 * EmpireTask, and InitUI fills the claimable panel from GetAllAwards(true) and the locked panel
 * from GetAllAwards(false), creating one EmpireAwardWindowItem per award.
 */
using UnityEngine;

public class EmpireTaskActivityAllAwardWindow : UIWindow
{
    ///<summary>
    /// 可领取奖励
    ///</summary>
    [SerializeField] private RectTransform normalAward_Panel = null;

    ///<summary>
    /// 未解限奖励
    ///</summary>
    [SerializeField] private RectTransform lockAward_Panel = null;

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        if (args.Length > 0)
        {
            // A first argument that is not an EmpireTask becomes null through the as cast, so
            // InitUI draws nothing.
            InitUI(args[0] as EmpireTask);
        }
    }

    private void InitUI(EmpireTask task)
    {
        if (task == null)
            return;
        SetData(normalAward_Panel, task.GetAllAwards(true));
        SetData(lockAward_Panel, task.GetAllAwards(false));
    }

    private void SetData(RectTransform panel, AwardData awardData)
    {
        var list = awardData.GetAllAward();
        foreach (var item in list)
        {
            EmpireAwardWindowItem.Create(panel, item);
        }
    }
}
