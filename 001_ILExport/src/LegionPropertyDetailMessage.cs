/*
 * Decodes legion property events (gold donation, debt payoff, buff opening, great miracle capture)
 * and turns them into localized text. DecodePropertyMsg fills the fields from the shared string
 * list, and DescMsg then picks a translation template by type.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
 
public class LegionPropertyDetailMessage : LegionMessage
{
    private string _playerName;
    private string _moneyCount;
    private string _purpose;
    public string PlayerName
    {
        get
        {
            return _playerName;
        }
    }
    public string MoneyCount
    {
        get
        {
            return _moneyCount;
        }
    }
    public string Purpose
    {
        get
        {
            return _purpose;
        }
    }
    /// <summary>
    /// Expects at least two strings, or three for OpenBuff. For OpenBuff the third string is parsed
    /// as a ushort sid, and the Name of the matching BaseGain config entry becomes Purpose. For the
    /// other types Purpose stays null.
    /// </summary>
    public LegionPropertyDetailMessage DecodePropertyMsg(ByteArray data, MessageType type, int id)
    {
        _id = id;
        _type = type;
        List<string> arr = Decode(data);
        if (_type == MessageType.TecDonateGold || _type == MessageType.PayOff || _type == MessageType.GreatMiracleCapture)
        {
            _playerName = arr[0];
            _moneyCount = arr[1];
        }
        else if (_type == MessageType.OpenBuff)
        {
            _playerName = arr[0];
            _moneyCount = arr[1];
            _purpose = BaseConfig<BaseGain, BaseGainFactory>.CreateEntity(ushort.Parse(arr[2])).Name;
        }
        Debug.LogFormat("军团科技金币捐献：playName：{0}== count :{1}== Purpose :{2}", _playerName, _moneyCount, _purpose);
        return this;
    } 

    /// <summary>
    /// Returns null for any type other than the four handled here, so call it only after
    /// DecodePropertyMsg has set the type.
    /// </summary>
    public string DescMsg()
    {
        string msg = null;
        switch (_type)
        {
            case MessageType.TecDonateGold:
                msg =Language.Trans("##14237", PlayerName, MoneyCount);
                break;
            case MessageType.PayOff:
                msg = Language.Trans("##14238", PlayerName, MoneyCount);
                break;
            case MessageType.OpenBuff:
                msg = Language.Trans("##14239", PlayerName, MoneyCount, Purpose);
                break;
            case MessageType.GreatMiracleCapture:
                msg = Language.Trans("##14240", PlayerName, MoneyCount);
                break;
        }
        return msg;

    }
}
