/*
 * Decodes an NPC map entry from a byte stream into position, type, instance id and configuration
 * model. The entry's name and level are not in the bytes; they are copied from the MapNpcModel
 * looked up by the 16-bit config id. World-boss entries carry two extra 32-bit hit-point values
 * that other NPC types lack.
 */
using Core;
using UnityEngine;

/// <summary>
/// 地图NPC数据类
/// </summary>
public class MapDataNpc : MapDataBase
{

    public const byte NPCTYPE_Normal = 0;
    public const byte NPCTYPE_WORLDBOSS = 2;

    private int id;
    private MapNpcModel model;
    private byte npcType;
    private int currentHp;
    private int maxHp;

    /// <summary>
    /// 默认语言表编号
    /// </summary>
    private int languageID;

    public MapDataNpc() : base(MapDataType.NPC)
    { }

    /// <summary>
    /// Decodes at once; the parameterless constructor leaves every field at its default until
    /// ReadByte is called.
    /// </summary>
    public MapDataNpc(ByteArray data) : base(MapDataType.NPC)
    {
        ReadByte(data);
    }
    public override void ReadByte(ByteArray data)
    {
        base.ReadByte(data);

        // Field order after the coordinates is type (1 byte), id (4), config id (2), then the
        // optional HP pair. For example, a world boss takes 4+1+4+2+8 = 19 bytes and a normal NPC
        // takes 11.
        npcType = data.ReadUInt8();
        id = data.ReadInt32();
        ushort sid = data.ReadUInt16();
        // For every other type the HP fields are not read and keep their earlier values, 0 on a
        // new object.
        if (npcType == NPCTYPE_WORLDBOSS)
        {
            // world boss data
            currentHp = data.ReadInt32();
            maxHp = data.ReadInt32();
        }
        model = MapNpcModel.GetConfig(sid);
        // The name is fixed at read time from the model's translated name, so a later language
        // change does not update it.
        name = model.Name;
        level = model.Level;
    }
    /// <summary>
    /// 是否世界BOSS类型
    /// </summary>
    public bool IsWorldBoss()
    {
        return npcType == NPCTYPE_WORLDBOSS;
    }

    //buleID对应表
    public int LanguageID
    {
        get { return languageID; }
    }

    public override int TargetId
    {
        get
        {
            return id;
        }
    }

    public MapNpcModel Model
    {
        get { return model; }
    }

    /// <summary>
    /// Returns the config table id, not the per-instance id that TargetId returns.
    /// </summary>
    public ushort Id
    {
        get { return model.Sid; }
    }


    public int CurrentHp
    {
        get { return currentHp; }
    }

    public int MaxHp
    {
        get { return maxHp; }
    }

    public override string Name
    {
        get
        {
            return name;
        }
    }
}
