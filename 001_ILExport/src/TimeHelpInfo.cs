/*
 * A read-only record of one help request on a building or tech timer queue, filled by Decode from
 * a byte stream and exposed through getters. SetHelpdeCount is the only other writer: it replaces
 * the helped count after decoding and returns the instance for chaining.
 */
using System;
using Core;


public class TimeHelpInfo
{
    protected int _queueID;
    public int QueueID
    {
        get { return _queueID; }
    }

    protected int _playerID;
    public int PlayerID
    {
        get { return _playerID; }
    }

    protected string _playerName;
    public string PlayerName
    {
        get { return _playerName; }
    }

    /// <summary>
    /// These values match the first byte read in Decode; any other byte casts to an unnamed
    /// TimeHelpType value.
    /// </summary>
    public enum TimeHelpType : byte
    {
        Building = 0,
        Tech = 1,
    }
    protected TimeHelpType _type;
    public TimeHelpType Type
    {
        get { return _type; }
    }

    protected ushort _sid;
    public ushort Sid
    {
        get { return _sid; }
    }

    protected byte _level;
    public byte Level
    {
        get { return _level; }
    }

    protected ushort _helpedCount;
    public ushort HelpedCount
    {
        get { return _helpedCount; }
    }

    protected ushort _needHelpCount;
    public ushort NeedHelpCount
    {
        get { return _needHelpCount; }
    }

    public TimeHelpInfo SetHelpdeCount(ushort value)
    {
        _helpedCount = value;
        return this;
    }

    public TimeHelpInfo Decode(ByteArray data)
    {
        // The field order sets the stream layout: type byte, int32 queue id, two uint16 counts
        // with needed before helped, int32 player id, UTF-8 name, uint16 sid and a level byte.
        _type = (TimeHelpType)data.ReadUInt8();
        _queueID = data.ReadInt32();
        _needHelpCount = data.ReadUInt16();
        _helpedCount = data.ReadUInt16();
        _playerID = data.ReadInt32();
        _playerName = data.ReadUTF8();
        _sid = data.ReadUInt16();
        _level = data.ReadUInt8();
        return this;
    }
    
}
