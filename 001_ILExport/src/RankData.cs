/*
 * Holds one ranking row that can be decoded in three wire layouts. All three reader overloads
 * return this. The show bitmask picks which fields one layout carries. Another layout is a fixed
 * name, rank and value. A third is type-driven, where the low bit of the type selects a personal
 * head string or a non-personal flag block. The Show* properties expose the stored mask so that
 * callers can tell which fields were actually filled.
 */
using System.Diagnostics;
using Core;

public class RankData:IRankData
{
    /// <summary>
    /// These are bit flags that are combined with OR. SHOW_ALL is 15 = 1|2|4|8, with every bit set.
    /// </summary>
    public const byte SHOW_NAME = 1;
    public const byte SHOW_RANK = 2;
    public const byte SHOW_VALUE = 4;
    public const byte SHOW_HEAD = 8;
        public const byte SHOW_ALL = 15;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int rank;
    public int Rank
    {
        get { return rank; }
        private set { rank = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string name;
    public string Name
    {
        get { return name; }
        private set { name = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string subName;
    public string SubName
    {
        get { return subName; }
        private set { subName = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int value;
    public int Value
    {
        get { return value; }
        private set { this.value = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int id;
    public int Id
    {
        get { return id; }
        private set { id = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool isPersonal;
    public bool IsPersonal
    {
        get { return isPersonal; }
        private set { isPersonal = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string head;
    public string Head
    {
        get { return head; }
        private set { head = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int flag;
    public int Flag
    {
        get { return flag; }
        private set { flag = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte level;
    public byte Level
    {
        get { return level; }
        private set { level = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte currentNum;
    public byte CurrentNum
    {
        get { return currentNum; }
        private set { currentNum = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte maxNum;
    public byte MaxNum
    {
        get { return maxNum; }
        private set { maxNum = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int myValue;
    public int MyValue
    {
        get { return myValue; }
        private set { myValue = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ushort type;
    public ushort Type
    {
        get { return type; }
        private set { type = value; }
    }

    /// <summary>
    /// Defaults to SHOW_ALL, and only the show-taking overload changes it.
    /// </summary>
    private byte show = SHOW_ALL;
    public byte Show
    {
        get
        {
            return show;
        }
    }

    /// <summary>
    /// It stores the mask and then reads only the flagged fields. The order is fixed: name, rank,
    /// value, then the head block. For example, show = 5 reads a UTF-8 name and then an Int32
    /// value.
    /// </summary>
    public RankData ReadByte(byte show, ByteArray data, ushort type = 1)
    {
        this.show = show;

        if ((show & SHOW_NAME)>0)
        {
            Name = data.ReadUTF8();
        }
        if ((show & SHOW_RANK)>0)
        {
            Rank = data.ReadInt32();
        }
        if ((show & SHOW_VALUE)>0)
        {
            Value = data.ReadInt32();
        }

        // The head block is an Int32 id and then either a UTF-8 head string when the type is odd
        // or an Int32 flag when it is even. Type and IsPersonal are set only when this bit is
        // present.
        if ((show & SHOW_HEAD)>0)
        {
            Id = data.ReadInt32();
            Type = type;
            IsPersonal = (type & 1) == 1;
            if ((type & 1) == 1)
            {
                Head = data.ReadUTF8();
            }
            else
            {
                Flag = data.ReadInt32();
            }
        }
        return this;
    }



    /// <summary>
    /// This fixed layout reads name, rank and value, in that order. It leaves show unchanged, so
    /// the Show* properties report whatever mask the row already had.
    /// </summary>
    public RankData ReadByte(ByteArray data)
    {
        Name = data.ReadUTF8();
        Rank = data.ReadInt32();
        Value = data.ReadInt32();
        return this;
    }

    /// <summary>
    /// The layout differs from the masked reader: id, value, rank and name come first. An odd type
    /// then adds a head string. An even type adds an Int32 flag and three UInt8 values for level,
    /// current count and maximum count.
    /// </summary>
    public RankData ReadByte(ushort type, ByteArray data)
    {
        Type = type;
        IsPersonal = (Type & 1) == 1;
        Id = data.ReadInt32();
        Value = data.ReadInt32();
        Rank = data.ReadInt32();
        Name = data.ReadUTF8();

        if (IsPersonal)
        {
            Head = data.ReadUTF8();
        }
        else
        {
            Flag = data.ReadInt32();
            Level = data.ReadUInt8();
            CurrentNum = data.ReadUInt8();
            MaxNum = data.ReadUInt8();
        }

        return this;
    }
    /// <summary>
    /// These read the stored mask, not the fields. A field can be null or 0 because its bit was
    /// clear when the row was read.
    /// </summary>
    public bool ShowName
    {
        get
        {
            return (Show&SHOW_NAME)>0;
        }
    }

    public bool ShowHead
    {
        get
        {
            return (Show&SHOW_HEAD)>0;
        }
    }

    public bool ShowValue
    {
        get
        {
            return (Show & SHOW_VALUE)>0;
        }
    }

    public bool ShowRank
    {
        get
        {
            return (Show & SHOW_RANK)>0;
        }
    }

    public override string ToString()
    {
        // The icon slot shows Head for personal rows and the numeric Flag for all other rows.
        return string.Format("Name = {0},Icon = {1}, Rank = {2}, Value = {3}", Name, IsPersonal ? Head : Flag.ToString(), Rank, Value);
    }

}
