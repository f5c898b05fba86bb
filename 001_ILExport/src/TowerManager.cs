/// <summary>
/// Tracks incoming attack messages and mass messages by Id, plus two warning flags. After each
/// change it dispatches CMDCenter commands so listeners can refresh. Network readers add messages,
/// replace all messages, remove one or change one's time. On every "ServerTime" command, HandlerCmd
/// sends a completion notice for each finished attack message. It also raises the attack warning,
/// and shows WarningFrame, only while some unfinished message is still unseen. Reset clears the
/// attack side only; mass messages and the mass flag are left as they are.
/// </summary>
public class TowerManager : Core.ICmdReceiver {
    private System.Collections.Generic.Dictionary<int, TowerAttackMessage> _atkMsgDict;
    private bool _towerAtkWarning;
    private bool _towerMassWarning;
    private System.Collections.Generic.Dictionary<int, TowerMassMessage> _massMsgDict;
    private static object __fix_set_TowerAtkWarning__;
    private static object __fix_get_TowerAtkWarning__;
    private static object __fix_get_AtkMessageList__;
    private static object __fix_RemoveById__;
    private static object __fix_ChangeInfoById__;
    private static object __fix_ReceiveMessages__;
    private static object __fix_ReceiveRemoveId__;
    private static object __fix_ReceiveChangeId__;
    private static object __fix_ReceiveAtkAllMessage__;
    private static object __fix_BytesRead__;
    private static object __fix_HadSawById__;
    private static object __fix_set_TowerMassWarning__;
    private static object __fix_get_TowerMassWarning__;
    private static object __fix_get_MassMsgList__;
    private static object __fix_ReceiveMassAllMessage__;
    private static object __fix_BytesReadMass__;
    private static object __c_fix_ctor__;
    private static object __fix_Reset__;
    private static object __fix_HandlerCmd__;
    public bool TowerAtkWarning {
        set {
            if (__fix_set_TowerAtkWarning__ != null) {
                HotIL.Generated.FixerEx.__FixFunction_9__((HotIL.Fixer)__fix_set_TowerAtkWarning__, this, value);
                return;
            }
            _towerAtkWarning = value;
        }
        get {
            if (__fix_get_TowerAtkWarning__ != null) return HotIL.Generated.FixerEx.__FixFunction_14__((HotIL.Fixer)__fix_get_TowerAtkWarning__, this);
            return _towerAtkWarning;
        }
    }
    /// <summary>
    /// Every access builds a new list from the dictionary values. The messages in it are the
    /// dictionary's own objects, so setting IsSaw through the list sticks.
    /// </summary>
    public System.Collections.Generic.List<TowerAttackMessage> AtkMessageList {
        get {
            if (__fix_get_AtkMessageList__ != null) return (System.Collections.Generic.List<TowerAttackMessage>)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_AtkMessageList__, this);
            return System.Linq.Enumerable.ToList<TowerAttackMessage>(_atkMsgDict.Values);
        }
    }
    public void RemoveById(int id) {
        if (__fix_RemoveById__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_8__((HotIL.Fixer)__fix_RemoveById__, this, id);
            return;
        }
        if (_atkMsgDict.ContainsKey(id)) {
            _atkMsgDict.Remove(id);
            // The removal command goes out only when something was actually removed; the log line
            // below runs in every case.
            Core.CMDCenter.DispatchCmd("Tower_RemoveComplete", new object[0]);
        }
        UnityEngine.Debug.LogFormat("移除的id：{0}", new object[]{id});
    }
    public void ChangeInfoById(int id, int time) {
        if (__fix_ChangeInfoById__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_33__((HotIL.Fixer)__fix_ChangeInfoById__, this, id, time);
            return;
        }
        if (_atkMsgDict.ContainsKey(id)) {
            // Unknown ids are ignored and dispatch nothing.
            _atkMsgDict[id].ChaneTime(time);
            Core.CMDCenter.DispatchCmd("Tower_ChangeComplete", new object[0]);
        }
    }
    public void ReceiveMessages(Core.ByteArray data) {
        if (__fix_ReceiveMessages__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_6__((HotIL.Fixer)__fix_ReceiveMessages__, this, data);
            return;
        }
        TowerAttackMessage message = new TowerAttackMessage().Decode(data);
        // Dictionary.Add throws when a message with the same Id is already held.
        _atkMsgDict.Add(message.Id, message);
        TowerAtkWarning = true;
        // A single new attack message turns the warning on and plays the alarm sound.
        Core.SingletonBehaviour<Core.AudioManager>.Instance.PlaySound("Audio/MainScene/CityWasAttacked.wav", 1f);
        Core.CMDCenter.DispatchCmd("Tower_ReceiveMessages", new object[0]);
    }
    public void ReceiveRemoveId(Core.ByteArray data) {
        if (__fix_ReceiveRemoveId__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_6__((HotIL.Fixer)__fix_ReceiveRemoveId__, this, data);
            return;
        }
        int id = data.ReadInt32();
        RemoveById(id);
    }
    public void ReceiveChangeId(Core.ByteArray data) {
        if (__fix_ReceiveChangeId__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_6__((HotIL.Fixer)__fix_ReceiveChangeId__, this, data);
            return;
        }
        int id = data.ReadInt32();
        int time = data.ReadInt32();
        ChangeInfoById(id, time);
    }
    public void ReceiveAtkAllMessage(Core.ByteArray data) {
        if (__fix_ReceiveAtkAllMessage__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_6__((HotIL.Fixer)__fix_ReceiveAtkAllMessage__, this, data);
            return;
        }
        // A full list replaces all attack messages. Messages already completed are dropped, and
        // the warning flag is not touched here.
        _atkMsgDict.Clear();
        for (int count = data.ReadUInt8(), i = 0; i < count; i++) {
            TowerAttackMessage message = new TowerAttackMessage().Decode(data);
            if (!message.IsCompleted) {
                _atkMsgDict.Add(message.Id, message);
            }
        }
        Core.CMDCenter.DispatchCmd("Tower_ReceiveMessages", new object[0]);
    }
    public void BytesRead(Core.ByteArray data) {
        if (__fix_BytesRead__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_6__((HotIL.Fixer)__fix_BytesRead__, this, data);
            return;
        }
        // Only the flag is stored; when it is on, an RqtTowerDetail request is sent so the
        // messages can arrive later.
        _towerAtkWarning = data.ReadBoolean();
        if (_towerAtkWarning) {
            new RqtTowerDetail().Exec();
        }
        UnityEngine.Debug.LogFormat("哨塔警告序列化：{0}", new object[]{TowerAtkWarning});
    }
    public void HadSawById(int id) {
        if (__fix_HadSawById__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_8__((HotIL.Fixer)__fix_HadSawById__, this, id);
            return;
        }
        // Matches every held message with this Id; an unknown id changes nothing.
        for (int i = 0; i < AtkMessageList.Count; i++) {
            if (AtkMessageList[i].Id == id) {
                AtkMessageList[i].IsSaw = true;
            }
        }
    }
    public bool TowerMassWarning {
        set {
            if (__fix_set_TowerMassWarning__ != null) {
                HotIL.Generated.FixerEx.__FixFunction_9__((HotIL.Fixer)__fix_set_TowerMassWarning__, this, value);
                return;
            }
            _towerMassWarning = value;
        }
        get {
            if (__fix_get_TowerMassWarning__ != null) return HotIL.Generated.FixerEx.__FixFunction_14__((HotIL.Fixer)__fix_get_TowerMassWarning__, this);
            return _towerMassWarning;
        }
    }
    public System.Collections.Generic.List<TowerMassMessage> MassMsgList {
        get {
            if (__fix_get_MassMsgList__ != null) return (System.Collections.Generic.List<TowerMassMessage>)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_MassMsgList__, this);
            return System.Linq.Enumerable.ToList<TowerMassMessage>(_massMsgDict.Values);
        }
    }
    public void ReceiveMassAllMessage(Core.ByteArray data) {
        if (__fix_ReceiveMassAllMessage__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_6__((HotIL.Fixer)__fix_ReceiveMassAllMessage__, this, data);
            return;
        }
        // Same replace-and-drop-completed pattern as ReceiveAtkAllMessage, dispatching the same
        // refresh command.
        _massMsgDict.Clear();
        int count = data.ReadUInt8();
        for (int i = 0; i < count; i++) {
            TowerMassMessage message = new TowerMassMessage().Decode(data);
            if (!message.IsCompleted) {
                _massMsgDict.Add(message.Id, message);
            }
        }
        Core.CMDCenter.DispatchCmd("Tower_ReceiveMessages", new object[0]);
        UnityEngine.Debug.LogFormat("哨塔请求后回馈的信息数量:{0},当前字典中的数量：{1}", new object[]{count, _massMsgDict.Count});
    }
    public void BytesReadMass(Core.ByteArray data) {
        if (__fix_BytesReadMass__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_6__((HotIL.Fixer)__fix_BytesReadMass__, this, data);
            return;
        }
        // Only the flag is stored; no messages are requested for mass.
        _towerMassWarning = data.ReadBoolean();
        UnityEngine.Debug.LogFormat("哨塔集结：{0}", new object[]{_towerMassWarning});
    }
    public TowerManager() {
        _atkMsgDict = new System.Collections.Generic.Dictionary<int, TowerAttackMessage>();
        _towerAtkWarning = false;
        _towerMassWarning = false;
        _massMsgDict = new System.Collections.Generic.Dictionary<int, TowerMassMessage>();
        // This registration is what makes HandlerCmd run on each "ServerTime" command.
        Core.ExtensionICmdReceiver.RegistCmd(this, "ServerTime", false, (Core.CmdPriority)1);
        if (__c_fix_ctor__ != null) HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
    }
    public void Reset() {
        if (__fix_Reset__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__fix_Reset__, this);
            return;
        }
        _towerAtkWarning = false;
        _atkMsgDict.Clear();
    }
    public void HandlerCmd(string cmd, params object[] args) {
        if (__fix_HandlerCmd__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_20__((HotIL.Fixer)__fix_HandlerCmd__, this, cmd, args);
            return;
        }
        // The count is taken once; the loop below rebuilds AtkMessageList on each access.
        int count = AtkMessageList.Count;
        if (cmd == "ServerTime") {
            bool hasUnseen = false;
            for (int i = count - 1; i >= 0; i--) {
                // Once an unseen, unfinished message has been found, the flag stays true for the
                // rest of the loop.
                if (!hasUnseen) {
                    hasUnseen = !AtkMessageList[i].IsSaw && !AtkMessageList[i].IsCompleted;
                }
                if (AtkMessageList[i].IsCompleted) {
                    TowerAttackMessage message = AtkMessageList[i];
                    // A completed message is still held, so a new notice goes out on every
                    // ServerTime tick until it is removed.
                    new RqtTowerCompleteNotify(message).Exec();
                }
            }
            // The warning is recomputed on every tick, so it turns off once every live message has
            // been seen.
            TowerAtkWarning = hasUnseen;
            if (TowerAtkWarning) {
                WarningFrame.Show();
            }
        }
    }
}
