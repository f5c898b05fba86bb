/// <summary>
///独立主UI窗口基类  
/// </summary>
public class PopUIWindow : UIWindow
{
	/// <summary>
	/// Dispatches Close_PopWindow so the pop-up queue advances to its next window.
	/// </summary>
	public override void Close()
	{
		base.Close();
		Core.CMDCenter.DispatchCmd(CMDDef.Close_PopWindow);
	}
}
