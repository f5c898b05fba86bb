/*
 * A legion message that decodes battle and membership notices from a byte stream and renders them
 * as translated text. Decode stores the id and type, takes the string parameters from the base
 * Decode(data), and maps them onto player names and a coordinate according to the type. DescMsg
 * then picks a translation key per type and fills it with those fields. The read flag starts
 * false, is reset by each Decode, and is otherwise changed only through SetResded.
 */
using System;
using System.Collections.Generic;
using Core;
public class LegionWarMessage : LegionMessage
{
   
    private string _firstPlayerName;
    
    private string _secondPlayerName;

    private string _secondPlayerCoordinate;

    private bool _read;

    public string FirstPlayerName
    {
        get { return _firstPlayerName; }
    }

    public string SecondPlayerName
    {
        get { return _secondPlayerName; }
    }

    public string SecondPlayerCoordinate
    {
        get { return _secondPlayerCoordinate; }
    }

    public bool Readed
    {
        get { return _read; }
    }

    public override bool GetReadState()
    {
        return Readed;
    }

    public LegionWarMessage()
    {
        _read = false;
    }

    public LegionWarMessage Decode(ByteArray data, MessageType type, int id)
    {
        _read = false;
        _id = id;
        _type = type;
        // The four battle types index parameters 0 to 3, so they need at least four: first player,
        // second player, X and Y.
        List<string> param = Decode(data);
        if (_type == MessageType.MemberAtkFail
            || _type == MessageType.MemberAtkVictory
            || _type == MessageType.MemberDefendFail
            || _type == MessageType.MemberDefendVictory)
        {
            _firstPlayerName = param[0];
            _secondPlayerName = param[1];
            // Parameters "12" and "34" yield the text "(X12,Y34)".
            _secondPlayerCoordinate = "(X" + param[2] + ",Y" + param[3] + ")";
        }
        else if(_type == MessageType.OutLegion || _type == MessageType.LegionAddMember)
        {
            // Membership notices use only the first parameter; for any other type the names and
            // coordinate keep whatever they already held, null on a new instance.
            _firstPlayerName = param[0];
        }
        
        return this;
    }

    public String DescMsg()
    {
        // Types outside the six handled cases leave this null, so DescMsg returns null for them.
        String value = null;
        switch (_type)
        {
            case MessageType.MemberAtkVictory:
                value = Language.Trans("##14173", FirstPlayerName, SecondPlayerName, SecondPlayerCoordinate);
                break;
            case MessageType.MemberAtkFail:
                value = Language.Trans("##14174", FirstPlayerName, SecondPlayerName, SecondPlayerCoordinate);
                break;
            case MessageType.MemberDefendFail:
                value = Language.Trans("##14175", FirstPlayerName, SecondPlayerName, SecondPlayerCoordinate);
                break;
            case MessageType.MemberDefendVictory:
                value = Language.Trans("##14176", FirstPlayerName, SecondPlayerName, SecondPlayerCoordinate);
                break;
            case MessageType.LegionAddMember:
                value = Language.Trans("##14270", FirstPlayerName);
                break;
            case MessageType.OutLegion:
                value = Language.Trans("##14264", FirstPlayerName);
                break;
        }
        return value;
    }

    public void SetResded(bool read)
    {
        _read = read;
    }
}
