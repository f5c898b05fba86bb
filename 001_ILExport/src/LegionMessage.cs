/*
 * Decodes legion event records from a ByteArray into typed message objects. Generate reads a
 * four-byte id and a one-byte type, then hands the rest of the record to the subclass decoder for
 * that type. Each subclass calls the shared Decode, which reads the four-byte time and a
 * byte-counted list of UTF-8 strings, and then reads those strings by position. The stream order
 * is therefore fixed: id, type, time, count, strings.
 */
using System;
using Core;
using UnityEngine;
using System.Collections.Generic;

public abstract class LegionMessage
{
    public enum MessageType : byte
    {
        None = 0x00,
        TechGoldDonationHistoryMessage = 0x01,
        TechPropDonationHistoryMessage = 0x02,
        // 战斗事件
        /// <summary>成员攻击胜利信息</summary>
        MemberAtkVictory = 0x03,
        /// <summary>成员攻击失败信息</summary>
        MemberAtkFail = 0x04,
        /// <summary>成员保卫失败信息</summary>
        MemberDefendFail = 0x05,
        /// <summary>成员保卫胜利信息</summary>
        MemberDefendVictory = 0x06,
        // 军团属性
        /// <summary>科技捐助金币</summary>
        TecDonateGold = 0x07,
        /// <summary>军团还清负债</summary>
        PayOff = 0x08,
        /// <summary>军团主开启buff</summary>
        OpenBuff = 0x09,
        /// <summary>军团占领大奇迹</summary>
        GreatMiracleCapture = 0x0A,
        LegionAddMember = 0x0B,
        OutLegion = 0x0C,
    }

    protected int _id; // 客户端消息ID
    protected MessageType _type;
    protected int _time;

    protected LegionMessage()
    {
    }

    public int Id { get { return _id; } }
    public MessageType Type { get { return _type; } }
    public int Time { get { return _time; } }

    /// <summary>
    /// The base answer is true; it is virtual so that a subclass can report its own read state.
    /// </summary>
    public virtual bool GetReadState()
    {
        return true;
    }

    /// <summary>
    /// Call this only after id and type have been read. The count is one unsigned byte, so at most
    /// 255 strings follow. A count of 0 returns an empty list, and a subclass that then indexes
    /// into it gets ArgumentOutOfRangeException.
    /// </summary>
    public List<string> Decode(ByteArray data)
    {
        this._time = data.ReadInt32();
        int count = data.ReadUInt8();
        var list = new List<string>(count);
        for (int i = 0; i < count; i++)
        {
            list.Add(data.ReadUTF8());
        }
        return list;
    }

    public static LegionMessage Generate(ByteArray data)
    {
        // prototype : Id | type | time | … | Count | *String (UTF8-1byte)
        int Id = data.ReadInt32();
        // The byte is cast without a range check, so a value outside the enum falls through to the
        // default branch.
        MessageType type = (MessageType)data.ReadUInt8();
        Debug.LogFormat("LegionMessage=>Id:{0},MessageType:{1}", Id, type);
        switch (type)
        {
            case MessageType.TechGoldDonationHistoryMessage:
                return new LegionTechDonationMessage_Gold().Decode(data);
            case MessageType.TechPropDonationHistoryMessage:
                return new LegionTechDonationMessage_Prop().Decode(data);
            case MessageType.MemberAtkVictory:
            case MessageType.MemberAtkFail:
            case MessageType.MemberDefendFail:
            case MessageType.MemberDefendVictory:
            case MessageType.LegionAddMember:
            case MessageType.OutLegion:
                // War and membership events share one class; the type and id read here are passed
                // along to its decoder.
                return new LegionWarMessage().Decode(data, type, Id);
            case MessageType.TecDonateGold:
            case MessageType.PayOff:
            case MessageType.OpenBuff:
            case MessageType.GreatMiracleCapture:
                return new LegionPropertyDetailMessage().DecodePropertyMsg(data, type, Id);
            // For an unknown type this reads an int, a byte count and that many strings, and returns
            // null, so callers must handle null entries.
            default: // skip
                data.ReadInt32();
                int skipCount = data.ReadUInt8();
                for (int i = 0; i < skipCount; i++)
                {
                    data.ReadUTF8();
                }
                return null;
        }
    }
}
