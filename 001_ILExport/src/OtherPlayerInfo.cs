/*
 * Holds the public profile of another player as decoded from a server packet, and resolves that
 * player's active buff to a sprite. BytesRead fills every field except ID, which comes from the
 * constructor or the setter. GetBuffIcon relies on BuffSid having been read first.
 */
using UnityEngine;
using Core;
public class OtherPlayerInfo
{
    int id;
    /// <summary>
    /// 玩家ID
    /// </summary>
    public int ID
    {
        set { id = value; }
        get { return id; }
    }

    byte vipGrade;
    /// <summary>
    /// VIP等级
    /// </summary>
    public byte VipGrade
    {
        set{vipGrade=value;}
        get{return vipGrade;}
    }

    string heroHead;
    /// <summary>
    /// 玩家英雄头像
    /// </summary>
    public string HeroHead
    {
        set{heroHead=value;}
        get{return heroHead;}
    }

    string playerName;
    /// <summary>
    /// 玩家昵称
    /// </summary>
    public string PlayerName
    {
        set{playerName=value;}
        get{return playerName;}
    }

    int legionId;
    /// <summary>
    /// 联盟ID
    /// </summary>
    public int LegionId
    {
        set { legionId = value; }
        get { return legionId; }
    }

    string legionName;
    /// <summary>
    /// 联盟名字
    /// </summary>
    public string LegionName
    {
        set { legionName = value; }
        get { return legionName; }
    }

    int prosperity;
    /// <summary>
    /// 君主繁荣度
    /// </summary>
    public int Prosperity
    {
        set{prosperity=value;}
        get{return prosperity;}
    }

    ushort area;
    /// <summary>
    /// 服Id
    /// </summary>
    public ushort Area
    {
        set{ area = value;}
        get{return area;}
    }

    string legionNick;
    /// <summary>
    /// 联盟昵称
    /// </summary>
    public string LegionNick
    {
        set { legionNick = value; }
        get { return legionNick; }
    }

    /// <summary>
    /// buffsid
    /// </summary>
    public short  BuffSid
    {
        set { buffSid = value; }
        get { return buffSid; }
    }

    public OtherPlayerInfo()
    {

    }

    public OtherPlayerInfo(int id)
    {
        ID = id;
    }

    short buffSid;

    /// <summary>
    /// 根据BuffSid获得buff图标
    /// </summary>
    
    public Sprite GetBuffIcon()
    {
        // BuffSid is cast to ushort for the config lookup, so a negative value such as -1 becomes
        // 65535. On a fresh object with no buff sent, BuffSid is 0 and sid 0 is looked up.
        Sprite sprite=ResourceManager.Instance.GetAsset<Sprite>(BaseGain.CreateEntity((ushort)BuffSid).Icon);

        return sprite;
    }

    /// <summary>
    /// Reads fields in the fixed wire order below, and that order must match the sender exactly
    /// because each read advances the buffer. Returns this so the call can follow construction
    /// directly.
    /// </summary>
    public OtherPlayerInfo BytesRead(ByteArray data)
    {
        Area = data.ReadUInt16();
        VipGrade = data.ReadUInt8();
        HeroHead = data.ReadUTF8();
        PlayerName = data.ReadUTF8();
        LegionId = data.ReadInt32();
        // Legion name and nickname are sent only for a positive LegionId. Otherwise they are not
        // read and keep whatever values the object already held.
        if (LegionId > 0)
        {
            LegionName = data.ReadUTF8();
            LegionNick = data.ReadUTF8();
        }
        Prosperity = data.ReadInt32();
        // A boolean flag comes before the optional buff sid; when it is false, BuffSid is left
        // unchanged.
        if(data.ReadBoolean())
        {
            BuffSid = data.ReadInt16();
        }

        return this;
    }
}
