/*
 * Tracks progress on one empire task. Progress and finished flag are read from a byte stream, and
 * the item state is set from them.
 */
using Core;
using UnityEngine;

public class EmpireTaskTarget : ActivityTarget
{
    protected readonly ushort desc;

    protected readonly byte taskType;

    protected readonly int convertTime;

    protected readonly int target;

    protected readonly int integral;

    protected int value;

    private bool finish;

    public string Desc => BaseConfig<Describe, DescribeFactory>.GetConfig(desc).ExLang;

    public byte TaskType => taskType;

    public virtual int Value
    {
        get
        {
            // Raw progress is divided by convertTime when that is positive, then capped at the
            // target; for example, value 250 with convertTime 60 and target 3 gives 250/60 = 4,
            // capped to 3.
            var num = convertTime > 0 ? value / convertTime : value;
            return num > TargetValue ? TargetValue : num;
        }
    }

    public int TargetValue => target;

    public int Integral => integral;

    public bool Finish
    {
        get => finish;

        protected set => finish = value;
    }

    public virtual EmpireTaskTarget ReadBytes(ByteArray data, int startFight)
    {
        value = data.ReadInt32();
        Finish = data.ReadBoolean();
        // A finished task counts as received. Otherwise the reward is claimable once the converted
        // Value reaches TargetValue.
        SetState(Finish ? ActivityItemState.Recived : Value >= TargetValue ? ActivityItemState.CanRecived : ActivityItemState.NoRecived);
        return this;
    }

    public override void Recive()
    {
        base.Recive();
        // Set after the base call so later reads of Finish report the reward as taken.
        Finish = true;
    }

    public virtual void Destroy()
    {
    }
}
