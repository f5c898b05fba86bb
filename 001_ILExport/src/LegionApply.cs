/*
 * Holds one application to join a legion, filled from a ByteArray by Decode.
 */
using Core;

public class LegionApply 
{
    #region  属性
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

    protected string _playerHead;
    public string PlayerHead
    {
        get { return _playerHead; }
    }

    protected int _applyTime;
    public int ApplyTime
    {
        get { return _applyTime; }
    }

    protected int _development;
    public int Development
    {
        get { return _development; }
    }

    #endregion

    #region 逻辑
    /// <summary>
    /// Reads player id, name, head, apply time and development in this fixed order, which must
    /// match the stream, and returns this so it can be chained after construction.
    /// </summary>
    public LegionApply Decode(ByteArray data)
    {
        _playerID = data.ReadInt32();
        _playerName = data.ReadUTF8();
        _playerHead = data.ReadUTF8();
        _applyTime = data.ReadInt32();
        _development = data.ReadInt32();
        return this;
    }
    #endregion
}
