/*
 * Sends a batch of GM command codes over the GMCode channel: a one-byte count, then each code as a
 * 32-bit int in list order.
 */
using System.Collections.Generic;
using Core;

/// <summary>
/// GM指令<para />
/// request:数量(byte)+指令(int)...<para />
/// response:空
/// </summary>
public class RqtGMCode : MyNetRequester
{
    public const byte TYPE = 1;
    protected List<int> _codes;

    public RqtGMCode(List<int> codes)
        : base(NetChannels.GMCode, NetConnectName.Default)
    {
        _codes = codes;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt8((byte)_codes.Count);
        for (int i = 0; i < _codes.Count; i++)
        {
            data.WriteInt32(_codes[i]);
        }
    }
}
