/*
 * Buys the growth fund identified by GrowupSid. Exec refuses locally when the activity already
 * reports the fund as bought. Decode only logs whether _code was 0.
 */
using Core;
using UnityEngine;

public class RqtBuyGrowup : MyNetRequester
{
    public const byte TYPE = 1;
    public ushort GrowupSid = 0;
    public RqtBuyGrowup(ushort sid)
        : base(NetChannels.CommonActivity, NetConnectName.Default)
    {
        GrowupSid = sid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(GrowupSid);
    }

    /// <summary>
    /// When Buy is already true, a translated tip is shown and base.Exec is skipped entirely.
    /// </summary>
    public override void Exec()
    {
        if (Player.Instance.CommonActivityMgr.GetActivity<NoobGrowUp>(GrowupSid).Buy)
        {
            TipsCoontrol.Show(Language.Trans("##8650"));
        }
        else
            base.Exec();
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);

        bool isSuccess = (_code == 0);
        Debug.Log("购买成长基金是否成功：" + isSuccess);
        return null;
    }
}
