/*
 * Holds one legion's details decoded from server byte streams and exposes them through read-only
 * properties. Decode reads the full record, DecodeSample reads a shorter one, and DecodeMemberList
 * fills the member roster and recomputes development from it. Each decoder reads fields in a fixed
 * order that must match the stream, and returns the same instance so calls can chain. The member
 * lookups scan only the roster that DecodeMemberList built, so they find nothing until it has run.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;

public class Legion
{
    #region Protected

    #region Hotfix
    protected int _id;
    protected string _name;
    protected string _shortName;
    protected int _flag;
    protected byte _level;
    protected int _commanderID;
    protected string _commandName;
    protected byte _langID;
    protected ushort _memberCount;
    protected ushort _memberMaxCount;
    protected int _destroyNumber;
    protected int _development;
    protected string _introduction;
    protected int _hallX;
    protected int _hallY;
    protected byte _recruitState;
    /// <summary>
    /// Filled only by DecodeMemberList; being readonly, the same list object is kept and cleared in
    /// place rather than replaced.
    /// </summary>
    protected readonly List<LegionMember> _memberList = new List<LegionMember>();
    #endregion

    #endregion
    #region Public

    #region Hotfix
    public int Id
    {
        get
        {
            return _id;
        }
    }
    public string Name
    {
        get
        {
            return _name;
        }
    }
    public string ShortName
    {
        get
        {
            return _shortName;
        }
    }
    public int Flag
    {
        get
        {
            return _flag;
        }
    }
    public byte Level
    {
        get
        {
            return _level;
        }
    }
    public int CommanderId
    {
        get
        {
            return _commanderID;
        }
    }
    public string CommanderName
    {
        get
        {
            return _commandName;
        }
    }
    public byte LangId
    {
        get
        {
            return _langID;
        }
    }
    public ushort MemberCount
    {
        get
        {
            return _memberCount;
        }
    }
    public ushort MemberMaxCount
    {
        get
        {
            return _memberMaxCount;
        }
    }
    public int DestroyNumber
    {
        get
        {
            return _destroyNumber;
        }
    }
    public int Development
    {
        get
        {
            return _development;
        }
    }
    public string Introduction
    {
        get
        {
            return _introduction;
        }
    }
    public int HallX
    {
        get
        {
            return _hallX;
        }
    }
    public int HallY
    {
        get
        {
            return _hallY;
        }
    }
    public byte RecruitState
    {
        get
        {
            return _recruitState;
        }
    }
    /// <summary>
    /// Returns the live list, not a copy, so changes made through it affect the lookups below.
    /// </summary>
    public List<LegionMember> MemberList
    {
        get
        {
            return _memberList;
        }
    }
    /// <summary>
    /// Linear scan that returns the first member whose PlayerID matches, or null when none matches
    /// or the roster is empty.
    /// </summary>
    public LegionMember GetMemberByPlayerId(int playerID)
    {
        foreach (LegionMember item in _memberList)
        {
            if (item.PlayerID == playerID)
            {
                return item;
            }
        }
        return null;
    }
    public bool IsLegionMember(int playerID)
    {
        foreach (LegionMember item in _memberList)
        {
            if (item.PlayerID == playerID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The read order is the wire layout; note that the language id comes after the two member
    /// counts here, unlike the field order above. The member list is left untouched.
    /// </summary>
    public virtual Legion Decode(ByteArray data)
    {
        _id = data.ReadInt32();
        _name = data.ReadUTF8();
        _shortName = data.ReadUTF8();
        _flag = data.ReadInt32();
        _level = data.ReadUInt8();
        _commanderID = data.ReadInt32();
        _commandName = data.ReadUTF8();
        _memberCount = data.ReadUInt16();
        _memberMaxCount = data.ReadUInt16();
        _langID = data.ReadUInt8();
        _destroyNumber = data.ReadInt32();
        _development = data.ReadInt32();
        _hallX = data.ReadInt32();
        _hallY = data.ReadInt32();
        _recruitState = data.ReadUInt8();
        _introduction = data.ReadUTF8();
        return this;
    }

    /// <summary>
    /// Shorter layout without commander id or hall coordinates; those fields keep whatever values
    /// they held before, which is zero on a fresh instance.
    /// </summary>
    public virtual Legion DecodeSample(ByteArray data)
    {
        _id = data.ReadInt32();
        _name = data.ReadUTF8();
        _shortName = data.ReadUTF8();
        _flag = data.ReadInt32();
        _level = data.ReadUInt8();
        _memberCount = data.ReadUInt16();
        _memberMaxCount = data.ReadUInt16();
        _langID = data.ReadUInt8();
        _destroyNumber = data.ReadInt32();
        _development = data.ReadInt32();
        _commandName = data.ReadUTF8();
        _recruitState = data.ReadUInt8();
        _introduction = data.ReadUTF8();
        return this;
    }

    /// <summary>
    /// Overwrites both member counts with the ones in this payload and reads exactly that many
    /// members. Development becomes the sum over members and replaces any decoded value: members
    /// with 10, 20 and 5 give 35, and an empty roster gives 0.
    /// </summary>
    public virtual Legion DecodeMemberList(ByteArray data)
    {
        _memberList.Clear();
        int development = 0;
        _memberCount = data.ReadUInt16();
        _memberMaxCount = data.ReadUInt16();
        for (int i = 0; i < _memberCount; i++)
        {
            LegionMember member = new LegionMember().Decode(data);
            _memberList.Add(member);
            development += member.Development;
        }
        _development = development;
        return this;
    }
    #endregion
    #endregion
}
