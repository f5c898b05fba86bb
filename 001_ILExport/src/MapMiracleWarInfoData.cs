/*
 * Decodes one war record from a ByteArray into read-only fields. It holds a record id, a result
 * byte and the attacking and defending ids and names.
 */
using Core;

public class MapMiracleWarInfoData
{
    private int id;
    public int ID { get { return id; } }

    private byte result;
    public byte Result { get { return result; } }

    private int attackId;
    public int AttackId { get { return attackId; } }

    private string attackName;
    public string AttackName { get { return attackName; } }

    private int defenseId;
    public int DefenseId { get { return defenseId; } }

    private string defenseName;
    public string DefenseName { get { return defenseName; } }

    /// <summary>
    /// The reads must follow the stream order exactly: Int32, UInt8, then an Int32 id and a UTF-8
    /// name for each side. It returns this for chaining.
    /// </summary>
    public MapMiracleWarInfoData BytesRead(ByteArray data)
    {
        id = data.ReadInt32();
        result = data.ReadUInt8();
        attackId = data.ReadInt32();
        attackName = data.ReadUTF8();
        defenseId = data.ReadInt32();
        defenseName = data.ReadUTF8();
        return this;
    }
}
