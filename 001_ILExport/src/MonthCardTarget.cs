/*
 * Month card purchased through a PayModel. It keeps an end time and the last claimed day, reads
 * both from server bytes, and reports active, claimable and remaining-day values. Buy extends
 * EndTime, and Recived records the claim day.
 */
using Core;
using UnityEngine;

public class MonthCardTarget : ActivityTarget
{
    protected readonly string name = string.Empty;

    protected readonly string icon = string.Empty;

    protected readonly int continueTime;

    protected readonly byte recommend;

    public readonly ushort rechargeSid;

    private int endTime;

    private int lastDay;

    public PayModel BuyCard => Player.Instance.PayGroup.GetModelById(rechargeSid);

    public bool Recommend => recommend != 0;

    public string Name => Language.Trans("##" + name);

    public Sprite Icon => string.IsNullOrEmpty(icon) ? null : ResourceManager.Instance.GetAsset<Sprite>(icon);

    public int EndTime
    {
        get => endTime;

        private set => endTime = value;
    }

    public int LastDay
    {
        get => lastDay;

        private set => lastDay = value;
    }

    public bool Start => ServerDateSync.Instance.ServerUTC < EndTime;

    /// <summary>
    /// One claim per day: today's day number must differ from LastDay while the card is active.
    /// </summary>
    public bool CanRecived => ServerDateSync.Instance.GetDays() != LastDay && Start;

    public int ResidueDay
    {
        get
        {
            if (Start)
            {
                var days = ServerDateSync.Instance.GetDaysOfSeconds(0, EndTime);
                // Days up to EndTime minus the last claimed day; for example, an end at day 130
                // with LastDay 100 gives 30. An inactive card shows its full continueTime.
                return days - LastDay;
            }

            return continueTime;
        }
    }

    public MonthCardTarget ReadByte(ByteArray data)
    {
        // The end time arrives as 64-bit and is narrowed to int, whereas Buy reads it as 32-bit.
        EndTime = (int)data.ReadInt64();
        LastDay = data.ReadInt32();
        // A zero last day becomes yesterday, so the card is claimable today.
        if (LastDay == 0) LastDay = ServerDateSync.Instance.GetDays() - 1;
        return this;
    }

    public void Recived(ByteArray data)
    {
        ShowAward.Show(Award);
        Award.UnpackAward();
        LastDay = data.ReadInt32();
    }

    public void Buy(ByteArray data)
    {
        if (LastDay == 0) LastDay = ServerDateSync.Instance.GetDays() - 1;
        EndTime = data.ReadInt32();
    }
}
