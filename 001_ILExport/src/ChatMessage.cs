/*
 * Holds one chat entry: who sent it, when, its type, its text and optional extras. An entry is
 * built in one of three ways: locally from the current player, as a bare time marker, or by Decode
 * from a server ByteArray. Decode reads a fixed header and then extra blocks whose presence
 * depends on the message type, so the read order must match the server's layout exactly. Each
 * member first checks its own static slot; when that slot is set, the call goes to FixerEx with
 * this instance and its arguments, and the local body is skipped. Message turns system messages
 * into display text through Language.Trans, while SetTranslatedMessage stores a translation and
 * turns its display on together.
 */
using System;
using HotIL;
using HotIL.Generated;
using Core;
using UnityEngine;
using System.Collections.Generic;

public class ChatMessage
{
    // 消息类
    //|编号ID|玩家ID|头像ID|消息类型|玩家名(若无则为0)|消息内容|发送时间|
    //          编号ID 录入数据库生成        玩家ID 录入数据库玩家关联字段 头像ID 录入发出者的头像ID        消息类型 录入成不同的值以区分公共帮派私人     玩家名 录入发出者名字          消息内容  录入string发送时间  录入服务器时间戳
    protected int _id = 0;
    /// <summary>
    /// 时间
    /// </summary>
    protected int _time;
    /// <summary>
    /// Legion short name, filled only by Decode for Leaderboard, BattleReport and LegionChat_Share
    /// messages; it stays null for every other type.
    /// </summary>
    protected string _legionShortName;
    /// <summary>
    /// Legion post, read from the wire as one byte and widened to ushort; it is set only for the
    /// same three message types.
    /// </summary>
    protected ushort _playerLegionPost;
    /// <summary>
    /// Shared coordinates, read only for LegionChat_Share messages; other types keep 0 here and in
    /// _sharetargetY.
    /// </summary>
    protected int _sharetargetX;
    protected int _sharetargetY;
    /// <summary>
    /// 聊天类型
    /// </summary>
    protected ChatMessageType _type;
    /// <summary>
    /// 玩家ID
    /// </summary>
    protected int _playerID;
    /// <summary>
    /// 玩家名称
    /// </summary>
    protected string _playerName;

    /// <summary>
    /// Sender's head photo as a string; it is set by Decode or, for locally built messages, copied
    /// from Player.Instance.
    /// </summary>
    protected string _headPhoto;

    /// <summary>
    /// VIP等级
    /// </summary>
    protected byte _vipLevel;
    /// <summary>
    /// 消息内容
    /// </summary>
    protected string _message;
    /// <summary>
    /// 翻译后的消息
    /// </summary>
    protected string _translatedMessage;
    /// <summary>
    /// 是否显示翻译的消息
    /// </summary>
    protected bool _isShowTranslated = false;

    #region 系统消息支持加参数
    //用于系统消息加参数
    public List<string> m_appendMsg; 
    #endregion

    /// <summary>
    /// 语言编码
    /// </summary>
    protected Dictionary<Byte, string> _langMap;

    public const int INTERVAL = 300;//时间间隔

    /// <summary>
    /// Hidden from the debugger view and reached only through IsShowTime; its setter is private, so
    /// within this class only the time-marker constructor sets it.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool _isShowTime;

    // Hotfix: ChatMessage
    private static object __c_fix_ctor_0__;

    // Hotfix: ChatMessage
    private static object __c_fix_ctor_3__;

    // Hotfix: Id
    private static object __fix_get_Id__;

    // Hotfix: Time
    private static object __fix_get_Time__;

    // Hotfix: LegionShortName
    private static object __fix_get_LegionShortName__;

    // Hotfix: PlayerLegionPost
    private static object __fix_get_PlayerLegionPost__;

    // Hotfix: ShareTargetX
    private static object __fix_get_ShareTargetX__;

    // Hotfix: ShareTargetY
    private static object __fix_get_ShareTargetY__;

    // Hotfix: Type
    private static object __fix_get_Type__;

    // Hotfix: PlayerID
    private static object __fix_get_PlayerID__;

    // Hotfix: PlayerName
    private static object __fix_get_PlayerName__;

    // Hotfix: HeadPhoto
    private static object __fix_get_HeadPhoto__;

    // Hotfix: VipLevel
    private static object __fix_get_VipLevel__;

    // Hotfix: Message
    private static object __fix_get_Message__;

    // Hotfix: TranslatedMessage
    private static object __fix_get_TranslatedMessage__;

    // Hotfix: IsShowTranslated
    private static object __fix_get_IsShowTranslated__;

    // Hotfix: SetTranslatedMessage
    private static object __fix_SetTranslatedMessage__;

    // Hotfix: IsShowTime
    private static object __fix_set_IsShowTime__;

    // Hotfix: IsShowTime
    private static object __fix_get_IsShowTime__;

    // Hotfix: IsSelf
    private static object __fix_get_IsSelf__;

    // Hotfix: ChatMessage
    private static object __c_fix_ctor_2__;

    // Hotfix: ChatMessage
    private static object __c_fix_ctor_1__;

    // Hotfix: Decode
    private static object __fix_Decode__;

    /// <summary>
    /// 构造函数
    /// </summary>
    public ChatMessage() {
        // When the slot is set, construction is handed to FixerEx; otherwise the object keeps its
        // field defaults (_id 0, _isShowTranslated false) until Decode fills it.
        if (__c_fix_ctor_0__ != null) { FixerEx.__FixFunction_4__ ((Fixer)__c_fix_ctor_0__, this); return; }
    }
    
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="time">时间.</param>
    /// <param name="playerID">玩家ID.</param>
    /// <param name="playerName">玩家名称.</param>
    /// <param name="message">消息.</param>
    public ChatMessage(int time, int playerID, string playerName, string message) {
        _time = time;
        _playerID = playerID;
        _playerName = playerName;
        _message = message;
        // The four fields are assigned before the slot check, so they are already in place even
        // when the rest of construction is routed to FixerEx.
        if (__c_fix_ctor_3__ != null) { FixerEx.__FixFunction_383__ ((Fixer)__c_fix_ctor_3__, this, time, playerID, playerName, message); return; }
    }

    /// <summary>
    /// 编号
    /// </summary>
    /// <value>The identifier.</value>
    public int Id {
        get {
            if (__fix_get_Id__ != null) return FixerEx.__FixFunction_7__ ((Fixer)__fix_get_Id__, this);
            // _id is only ever assigned by Decode, so locally built messages report 0.
            return _id;
        }
    }

    /// <summary>
    /// 时间
    /// </summary>
    /// <value>The time.</value>
    public int Time {
        get {
            if (__fix_get_Time__ != null) return FixerEx.__FixFunction_7__ ((Fixer)__fix_get_Time__, this);
            return _time;
        }
    }

    public string LegionShortName {
        get {
            if (__fix_get_LegionShortName__ != null) return (string)FixerEx.__FixFunction_13__ ((Fixer)__fix_get_LegionShortName__, this);
            return _legionShortName;
        }
    }

    public ushort PlayerLegionPost {
        get {
            if (__fix_get_PlayerLegionPost__ != null) return FixerEx.__FixFunction_24__ ((Fixer)__fix_get_PlayerLegionPost__, this);
            return _playerLegionPost;
        }
    }

    public int ShareTargetX {
        get {
            if (__fix_get_ShareTargetX__ != null) return FixerEx.__FixFunction_7__ ((Fixer)__fix_get_ShareTargetX__, this);
            return _sharetargetX;
        }
    }

    public int ShareTargetY {
        get {
            if (__fix_get_ShareTargetY__ != null) return FixerEx.__FixFunction_7__ ((Fixer)__fix_get_ShareTargetY__, this);
            return _sharetargetY;
        }
    }

    public ChatMessageType Type {
        get {
            if (__fix_get_Type__ != null) return FixerEx.__FixFunction_382__ ((Fixer)__fix_get_Type__, this);
            return _type;
        }
    }

    public int PlayerID {
        get {
            if (__fix_get_PlayerID__ != null) return FixerEx.__FixFunction_7__ ((Fixer)__fix_get_PlayerID__, this);
            return _playerID;
        }
    }

    public string PlayerName {
        get {
            if (__fix_get_PlayerName__ != null) return (string)FixerEx.__FixFunction_13__ ((Fixer)__fix_get_PlayerName__, this);
            return _playerName;
        }
    }

    public string HeadPhoto {
        get {
            if (__fix_get_HeadPhoto__ != null) return (string)FixerEx.__FixFunction_13__ ((Fixer)__fix_get_HeadPhoto__, this);
            return _headPhoto;
        }
    }

    // Hotfix: VipLevel
    public byte VipLevel {
        get {
            if (__fix_get_VipLevel__ != null) return FixerEx.__FixFunction_10__ ((Fixer)__fix_get_VipLevel__, this);
            return _vipLevel;
        }
    }

    /// <summary>
    /// 信息
    /// </summary>
    /// <value>The message.</value>
    public string Message {
        get {
            if (__fix_get_Message__ != null) return (string)FixerEx.__FixFunction_13__ ((Fixer)__fix_get_Message__, this);

            #region 系统消息支持加参数
            //参数字符串在翻译表是独立一条
            //非系统消息
            if (m_appendMsg == null)
                return _message;
            // Decode creates m_appendMsg only for System messages with at least one parameter;
            // every other message has already returned its raw _message above. Entries that begin
            // with "##" are treated as translation keys and replaced in the list itself, so later
            // reads see the translated text instead of the key.
            for (int i = 0; i < m_appendMsg.Count; i++)
            {
                if (m_appendMsg[i].StartsWith("##"))
                {
                    m_appendMsg[i] = Language.Trans(m_appendMsg[i]);
                }
            }
            // The body is also treated as a key by prefixing "##", and the parameters are passed
            // as format arguments. Example: _message "K" with parameters ["A", "##P"] becomes
            // Trans("##K", "A", Trans("##P")).
            return Language.Trans("##" + _message, m_appendMsg.ToArray());
            #endregion
        }
    }

    // Hotfix: TranslatedMessage
    public string TranslatedMessage {
        get {
            if (__fix_get_TranslatedMessage__ != null) return (string)FixerEx.__FixFunction_13__ ((Fixer)__fix_get_TranslatedMessage__, this);
            return _translatedMessage;
        }
    }

    // Hotfix: IsShowTranslated
    public bool IsShowTranslated {
        get {
            if (__fix_get_IsShowTranslated__ != null) return FixerEx.__FixFunction_14__ ((Fixer)__fix_get_IsShowTranslated__, this);
            return _isShowTranslated;
        }
    }

    // Hotfix: SetTranslatedMessage
    public void SetTranslatedMessage(string translatedMessage) {
        if (__fix_SetTranslatedMessage__ != null) { FixerEx.__FixFunction_6__ ((Fixer)__fix_SetTranslatedMessage__, this, translatedMessage); return; }
        // Setting a translation always turns its display on; nothing in this class turns it off
        // again.
        _translatedMessage = translatedMessage;
        _isShowTranslated = true;
    }

    /// <summary>
    /// 是否显示时间
    /// </summary>
    /// <value>The is show time.</value>
    public bool IsShowTime {
        private set {
            if (__fix_set_IsShowTime__ != null) { FixerEx.__FixFunction_9__ ((Fixer)__fix_set_IsShowTime__, this, value); return; }
            _isShowTime = value;
        }
        get {
            if (__fix_get_IsShowTime__ != null) return FixerEx.__FixFunction_14__ ((Fixer)__fix_get_IsShowTime__, this);
            return _isShowTime;
        }
    }

    /// <summary>
    /// 自己发的消息
    /// </summary>
    /// <value><c>true</c> if this instance is self; otherwise, <c>false</c>.</value>
    public bool IsSelf {
        get {
            if (__fix_get_IsSelf__ != null) return FixerEx.__FixFunction_14__ ((Fixer)__fix_get_IsSelf__, this);
            // Compares through the PlayerID getter, so a replacement of that getter also changes
            // this result; a message is self when its sender ID equals the local player's UserID.
            return Player.Instance.UserID == PlayerID;
        }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="message">消息</param>
    public ChatMessage(string message) {
        _message = message;
        // Local messages take their time from the server clock and their sender data from the
        // current player.
        _time = ServerDateSync.Instance.ServerUTC;
        _playerID = Player.Instance.UserID;
        _playerName = Player.Instance.Name;
        _headPhoto = Player.Instance.HeadPhoto;
        // As in the other constructors, the fields above are set before the slot check and stay
        // set even when FixerEx takes over.
        if (__c_fix_ctor_2__ != null) { FixerEx.__FixFunction_6__ ((Fixer)__c_fix_ctor_2__, this, message); return; }
    }
    
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="time">用于显示时间的ChatMessage</param>
    public ChatMessage(int time) {
        _time = time;
        // Goes through the private setter, so a set setter slot applies here too. Such an entry
        // carries only _time and the flag; sender, type and text stay at their defaults.
        IsShowTime = true;
        if (__c_fix_ctor_1__ != null) { FixerEx.__FixFunction_8__ ((Fixer)__c_fix_ctor_1__, this, time); return; }
    }

    /// <summary>
    /// 解码
    /// </summary>
    /// <param name="data">Data.</param>
    public ChatMessage Decode(ByteArray data) {
        // Fills this instance in place and returns it, so a call such as new
        // ChatMessage().Decode(data) yields the decoded message directly.
        if (__fix_Decode__ != null) return (ChatMessage)FixerEx.__FixFunction_18__ ((Fixer)__fix_Decode__, this, data);

        // Fixed header, always in this order: id (int32), player id (int32), head photo (UTF-8),
        // type (one byte cast to ChatMessageType), player name, message, time (int32).
        _id = data.ReadInt32();
        _playerID = data.ReadInt32();
        _headPhoto = data.ReadUTF8();
        _type = (ChatMessageType)data.ReadUInt8();
        _playerName = data.ReadUTF8();
        _message = data.ReadUTF8();
        _time = data.ReadInt32();

        //系统消息
        if (_type == ChatMessageType.System)
        {
            // The parameter count is one byte, so at most 255 parameters; a count of 0 leaves
            // m_appendMsg null, which Message treats as a plain message.
            int appendCount = data.ReadUInt8();
            if (appendCount > 0)
            {
                m_appendMsg = new List<string>(appendCount);
                for (int i = 0; i < appendCount; i++)
                {
                    string append = data.ReadUTF8();
                    m_appendMsg.Add(append);
                }
            }
        }
        //广播和战报
        if (_type == ChatMessageType.Leaderboard || _type == ChatMessageType.BattleReport || _type == ChatMessageType.LegionChat_Share)
        {
            // These three types carry the sender's VIP level (byte), legion short name (UTF-8) and
            // legion post (byte).
            _vipLevel = data.ReadUInt8();
            _legionShortName = data.ReadUTF8();
            _playerLegionPost = data.ReadUInt8();
            if (_type == ChatMessageType.BattleReport)
            {
                // BattleReport has three more values (byte, int32, byte) that are read only to
                // advance the position and are not stored.
                data.ReadUInt8();
                data.ReadInt32();// 隐藏数据1
                data.ReadUInt8();// 隐藏数据2
            }
            if (_type == ChatMessageType.LegionChat_Share)
            {
                // LegionChat_Share adds the target X and Y as two int32 values.
                _sharetargetX = data.ReadInt32();
                _sharetargetY = data.ReadInt32();
            }
        }

        // A boolean flag announces a language map. The map has no count and runs to the end of the
        // buffer, so it must be the last block. Each entry is a language byte plus a UTF-8 text,
        // and a repeated language byte makes Dictionary.Add throw.
        if (data.ReadBoolean()) {
            _langMap = new Dictionary<byte, string>();
            while (data.ByteAvailable > 0) {
                byte tmpLang = data.ReadUInt8();
                string tmpMsg = data.ReadUTF8();
                _langMap.Add(tmpLang, tmpMsg);
            }
        }
        return this;
    }
}
