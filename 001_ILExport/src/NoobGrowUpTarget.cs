/*
 * Growth-fund target with a target value and private progress, plus three byte constants for
 * completion states.
 */
using Core;
using UnityEngine;

public class NoobGrowUpTarget : ActivityTarget
{
    public const byte NO_COMPLETED = 0;

    public const byte COMPLETED = 1;

    public const byte RECIVED = 2;

    public readonly int target;

    private int value;

    public int Value
    {
        get => value;

        private set => this.value = value;
    }

    public override ActivityTarget UpdateByte(ByteArray data)
    {
        // Only logs Sid and returns itself. The stream is not read, so Value keeps its previous
        // content.
        Debug.Log("成长基金活动目标更新序列化：" + Sid);
        return this;
    }
}
