/// <summary>
///  统计资源类
/// </summary>
public class TrackEventManager
{
    /// <summary>
    /// Byte-backed event kinds whose ToString names are passed to the native call as its first
    /// argument, so renaming a member changes the event name sent.
    /// </summary>
    public enum TrackEventType : byte
    {
        Login,
        Pay,
        UpdateEvent,
    }
    private static TrackEventManager instance;

    /// <summary>
    /// Creates the instance on first access and returns that same instance afterwards.
    /// </summary>
    public static TrackEventManager Instance
    {
        get
        {
            if(instance==null)            
                instance = new TrackEventManager();            
            return instance;       
        }
    }

    /// <summary>
    /// Sends ("Login", user id as text) to the Android side, then dispatches the "TackEvent_Login"
    /// command with the numeric id.
    /// </summary>
    public void LoginTrackEvent(int userId)
    {
        NativeSDKManager.Instance.CallAndroid("AppFlyerEvent", new object[] {
            TrackEventType.Login.ToString(), userId.ToString() });
        Core.CMDCenter.DispatchCmd("TackEvent_Login", userId);
    }

    public void PayTrackEvent(ushort payId)
    {
        // Looks up the pay model so its sku and money can be sent as a JSON string. The command
        // dispatched afterwards carries only the pay id.
        PayModel payModel = Player.Instance.PayGroup.GetModelById(payId);
        LitJson.JsonData json = new LitJson.JsonData
        {
            ["sku"] = payModel.Sku,
            ["money"] = payModel.Money,
        };
        NativeSDKManager.Instance.CallAndroid("AppFlyerEvent", new object[] {
            TrackEventType.Pay.ToString(), json.ToJson() });

        Core.CMDCenter.DispatchCmd("TackEvent_PayComplete", payId);
    }

    /// <summary>
    /// 统计数据类型
    /// </summary>
    public void UpdateEvent(string value)
    {
        // Passes the value through unchanged and, unlike the other two methods, dispatches no
        // command.
        NativeSDKManager.Instance.CallAndroid("AppFlyerEvent", new object[] {
            TrackEventType.UpdateEvent.ToString(), value });
    }
}
