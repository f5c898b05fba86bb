/*
 * A farming mail: after the common mail header it reads the source type and name, the amount
 * gathered and the map position, and it always shows the farm icon.
 */
using Core;
using UnityEngine;

/// <summary>
/// 采集邮件
/// </summary>
public class FarmMail : BattleMail
{
    /// <summary>
    /// 采集来源名称
    /// </summary>
    public string SourceName { get; private set; }

    /// <summary>
    /// 来源类型
    /// </summary>
    public byte SourceType { get; private set; }

    /// <summary>
    /// 采集数量
    /// </summary>
    public int Count { get; private set; }

    /// <summary>
    /// 采集地点
    /// </summary>
    public Vector2Int Local { get { return local; } }

    public override string Icon { get { return "icon_mail_farm"; } }

    public FarmMail(int unitid, byte type) : base(unitid, type)
    {
    }

    /// <summary>
    /// 邮件头+来源类型(byte)+来源名称(string)+数量(int)+坐标x(ushort)+坐标y(ushort)
    /// </summary>
    public override BaseMail BytesRead(ByteArray data)
    {
        // The base header has to be read first, since the fields below follow it in the stream.
        base.BytesRead(data);
        SourceType = data.ReadUInt8();
        SourceName = data.ReadUTF8();
        Count = data.ReadInt32();
        // Each coordinate is read as a ushort (0..65535) into the inherited local field that Local
        // returns.
        local.x = data.ReadUInt16();
        local.y = data.ReadUInt16();
        return this;
    }
}
