/*
 * Gold-saving bank slot. Saved gold and completion time come from a byte stream, and a byte state
 * is derived from them. Claiming credits the player principal plus interest. The constants name
 * the states the State getter returns.
 */
using Core;
using UnityEngine;

public class ManageGoldTarget : ActivityTarget
{
    public const byte UNLOCK = 0;

    public const byte BUY = 1;

    public const byte RECIVE = 2;

    public const byte WAIT = 3;

    public readonly int minSave;

    public readonly int maxSave;

    private readonly string name;

    private readonly string icon;

    public readonly int saveTime;

    public readonly int repayRatio;

    public readonly int rating;

    private int gold;

    private int saveComplateTime;

    public byte State
    {
        get
        {
            // A rating-5 slot reports UNLOCK until activity 0 of ManageGold is bought. Otherwise a
            // zero Gold gives BUY. Saved gold gives RECIVE once server time reaches CompleteTime,
            // and WAIT before that.
            return rating == 5 && !Player.Instance.CommonActivityMgr.GetActivity<ManageGold>(0).Buy ? UNLOCK : Gold != 0 ? IsCompleted ? (byte)RECIVE : WAIT : BUY;
        }
    }

    public string Name => Language.Trans("##" + name);

    public Sprite Icon => string.IsNullOrEmpty(icon) ? null : ResourceManager.Instance.GetAsset<Sprite>(icon);

    public int Gold
    {
        get => gold;

        protected set => gold = value;
    }

    public int CompleteTime
    {
        get => saveComplateTime;

        protected set => saveComplateTime = value;
    }

    public bool IsCompleted => ServerDateSync.Instance.ServerUTC >= CompleteTime;

    public ManageGoldTarget ReadByte(ByteArray data)
    {
        // Gold and then completion time, each read as a 32-bit integer, so the stream must use
        // this order.
        Gold = data.ReadInt32();
        CompleteTime = data.ReadInt32();
        return this;
    }

    public void Save(int gold)
    {
        Gold = gold;
    }

    public override void Recive()
    {
        var value = RepayRatioCoin(Gold, repayRatio);
        Debug.Log("金币银行获取奖励金币：" + value + "个！");
        ShowAward.Show(value, 0, 0, 0);
        Player.Instance.UpdateSource(value, 0, 0, 0);
        // Clearing Gold returns State to BUY for the next deposit.
        Gold = 0;
    }

    public static int RepayRatioCoin(int gold, int repayRatio)
    {
        // Interest is integer percent, truncated: gold 1000 at ratio 20 gives 1000 + 20000/100 =
        // 1200.
        return gold + gold * repayRatio / 100;
    }
}
