/*
 * Shows one chat channel, world or legion, in a looping list and sends what the player types. The
 * channel is chosen through WindowPage, which ShowGameObject sets right after creating the prefab.
 * Start runs later and reads it to register only that channel's commands, and it asks the server
 * for a full history when the chat manager flags it as stale. Full reloads come from the chat
 * manager's lists through UpdateMessageList. Incoming-message commands append only the new tail
 * and insert a time marker when the gap to the previous message exceeds 300. The static Index, set
 * by the window's tab handler, decides which panel takes these live appends.
 */
using Core;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class ChatPanel : NetWorkCmdComponent
{
    [SerializeField]
    protected LoopListController _uiChatContainer = null;
    [SerializeField]
    protected InputField _uiInput = null;

    /// <summary>
    /// Newest message shown on the world page; HandlerCmd compares each incoming message's Time
    /// with it to decide on a time marker, and while it is null no marker is added before the next
    /// message.
    /// </summary>
    private ChatMessage _lastWorldChatMsg;
    private ChatMessage _lastLegionChatMsg;

    /// <summary>
    /// Shared by every panel instance and holds the tab index last accepted by the chat window, so
    /// a panel whose WindowPage differs ignores incoming messages.
    /// </summary>
    private static int _index = 0;
    public static int Index
    {
        set { _index = value; }
        get { return _index; }
    }

    private int _windowPage;
    public int WindowPage
    {
        // Assigning the page rebuilds the list at once from that page's messages, so the panel has
        // data before Start runs.
        set
        {
            _windowPage = value;
            UpdateMessageList(false);
        }
        get { return _windowPage; }
    }

    //可见消息列表
    private List<ChatMessage> _datas;

    /// <summary>
    /// Reads WindowPage, so the page must already be set; for a value other than 0 or 1 only
    /// PlayerLogin and Translate_Complete stay registered.
    /// </summary>
    void Start()
    {
        ExtensionICmdReceiver.RegistCmd(this, "PlayerLogin", false);
        if (WindowPage == 0)
        {
            ExtensionICmdReceiver.UnRegistAllCmd(this);
            ExtensionICmdReceiver.RegistCmd(this, "Chat_ReceiveMessages", false);
            ExtensionICmdReceiver.RegistCmd(this, "Chat_RefreshMessages", false);
            ExtensionICmdReceiver.RegistCmd(this, "Chat_NeedUpdate", false);

            // The whole world history is fetched only when the manager flags it as outdated;
            // otherwise the list built by the WindowPage setter is kept.
            if (Player.Instance.ChatMgr.NeedUpdateWorldChat)
            {
                RqtGetAllMessage request = new RqtGetAllMessage();
                request.Exec();
            }
        }
        else if (WindowPage == 1)
        {
            ExtensionICmdReceiver.UnRegistAllCmd(this);
            ExtensionICmdReceiver.RegistCmd(this, "Chat_ReceiveLegionChatMessages", false);
            ExtensionICmdReceiver.RegistCmd(this, "Chat_RefreshLegionChatMessages", false);
            ExtensionICmdReceiver.RegistCmd(this, "Chat_NeedUpdateLegionChat", false);
            ExtensionICmdReceiver.RegistCmd(this, "Legion_OutLegion", false);
            if (Player.Instance.ChatMgr.NeedUpdateLegionChat)
            {
                RqtGetAllLegionChatMessage request = new RqtGetAllLegionChatMessage();
                request.Exec();
            }
        }
        ExtensionICmdReceiver.RegistCmd(this, "Translate_Complete", false);
        // Hooked here so every typed character passes the length check below.
        _uiInput.onValidateInput = ValidateInput;
    }

    /// <summary>
    /// Unity calls this for each typed character with the text as it was before that character;
    /// returning '\0' makes the field drop it, so typing stops once the length measured by
    /// NameUtils.GetLength reaches AppCfg.ChatMessageMaxLength.
    /// </summary>
    protected char ValidateInput(string text, int pos, char ch)
    {
        int length = NameUtils.GetLength(ref text);
        if (length < AppCfg.ChatMessageMaxLength)
        {
            return ch;
        }
        return '\0';
    }

    /// <summary>
    /// 更新消息列表
    /// </summary>
    public void UpdateMessageList(bool b = false)
    {
        // Both trackers are cleared first so the page that is not shown keeps no old last message.
        _lastWorldChatMsg = null;
        _lastLegionChatMsg = null;
        if (WindowPage == 0)
        {
            _datas = Player.Instance.ChatMgr.GetWorldChatMessages();
            if (_datas.Count > 0)
            {
                // The newest loaded message seeds the time-gap check for later appends.
                _lastWorldChatMsg = _datas[_datas.Count - 1];
            }
        }
        else if (WindowPage == 1)
        {
            _datas = Player.Instance.ChatMgr.GetLegionChatMessages();
            if (_datas.Count > 0)
            {
                _lastLegionChatMsg = _datas[_datas.Count - 1];
            }
        }

        // With b true, the scroll offset and DataIndex are read before SetDatas and the offset is
        // restored after it, so the reader stays in place; with b false the data is reset with -1
        // as the index.
        if (b)
        {
            float offset = _uiChatContainer.GetCurrentItemsOffset();
            _uiChatContainer.SetDatas(_datas, _uiChatContainer.DataIndex);
            _uiChatContainer.SetContentOffset(offset);
        }
        else
        {
            _uiChatContainer.SetDatas(_datas, -1);
        }
    }
    public void OnClickSendButton()
    {
        string input = _uiInput.text;
        // Empty or null input sends nothing.
        if (!string.IsNullOrEmpty(input))
        {
            _uiInput.text = null;
            if (WindowPage == 0)
            {
                //判断是否GM消息
                if (input.StartsWith("@"))
                {
                    // Upper-casing lets "@gm:" match as well as "@GM:"; after GM the code accepts
                    // an ASCII or full-width colon, an ASCII or full-width semicolon, or a space.
                    string upperInput = input.ToUpper();
                    if (upperInput.StartsWith("@GM:") ||
                        upperInput.StartsWith("@GM：") ||
                        upperInput.StartsWith("@GM;") ||
                        upperInput.StartsWith("@GM；") ||
                        upperInput.StartsWith("@GM "))
                    {
                        // Each accepted prefix is four characters long, so Substring(4) leaves
                        // only the arguments.
                        upperInput = upperInput.Substring(4);
                        Regex pattern = new Regex("[0-9]+");

                        // Each run of digits becomes one code, whatever separates it from the
                        // next; for "@GM: 12,x34" the remainder " 12,X34" yields 12 and 34, and
                        // text with no digits yields an empty list that is still sent.
                        MatchCollection matches = pattern.Matches(upperInput);
                        List<int> tempGmCodes = new List<int>(matches.Count);

                        for (int i = 0; i < matches.Count; i++)
                        {
                            tempGmCodes.Add(int.Parse(matches[i].ToString()));
                        }
                        RqtGMCode request = new RqtGMCode(tempGmCodes);
                        request.Exec();
                        // Returns so that a GM command is not also posted as chat.
                        return;
                    }
                }

                RqtSendMessage requester = new RqtSendMessage(new ChatMessage(input));
                requester.Exec();
            }
            else if (WindowPage == 1)
            {
                RqtSendLegionNormalMessage requester = new RqtSendLegionNormalMessage(new ChatMessage(input));
                requester.Exec();
            }

        }
    }

    #region virtaul property methods
    /// <summary>
    /// 根据Cmd处理事件
    /// </summary>
    /// <param name="cmd"></param>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd.Equals("Chat_ReceiveMessages"))
        {
            // args[0] is the number of new messages, which are read from the end of the manager's
            // MessageList.
            int count = (int)args[0];

            // Returns before touching the list; the next full reload brings these messages in.
            if (WindowPage != ChatPanel.Index)
            {
                //当前不是处于显示聊天界面属性，不用刷新
                return;
            }

            List<ChatMessage> tempArr = Player.Instance.ChatMgr.MessageList;
            int c = tempArr.Count;
            // Walks only the last count entries; for c = 10 and count = 3 it visits indices 7, 8
            // and 9.
            for (int i = c - count; i < c; i++)
            {
                ChatMessage cdata = tempArr[i];

                if (_lastWorldChatMsg != null)
                {
                    // A gap above 300 inserts a time-only ChatMessage first; with a previous Time
                    // of 1000, a new Time of 1400 adds a marker stamped 1400, while 1200 adds
                    // none.
                    if ((cdata.Time - _lastWorldChatMsg.Time) > 300)
                    {
                        ChatMessage csdata = new ChatMessage(cdata.Time);
                        _uiChatContainer.AppendDatas(csdata, false, true);
                    }
                }

                // Updated before appending so the next message in the same batch is compared with
                // this one.
                _lastWorldChatMsg = cdata;
                _uiChatContainer.AppendDatas(_lastWorldChatMsg, false, true);
            }
        }
        else if (cmd.Equals("Chat_RefreshMessages"))
        {
            UpdateMessageList(false);
        }
        else if (cmd.Equals("Chat_NeedUpdate"))
        {
            // The manager reports the local world history as out of date, so the full list is
            // requested again.
            RqtGetAllMessage request = new RqtGetAllMessage();
            request.Exec();
        }
        else if (cmd.Equals("Chat_ReceiveLegionChatMessages"))
        {
            int count = (int)args[0];

            if (WindowPage != ChatPanel.Index)
            {
                //当前不是处于显示聊天界面属性，不用刷新
                return;
            }

            // Same tail-append and time-marker logic as the world branch, applied to the legion
            // list and tracker.
            List<ChatMessage> tempArr = Player.Instance.ChatMgr.LegionChatMsgList;
            int c = tempArr.Count;
            for (int i = c - count; i < c; i++)
            {
                ChatMessage cdata = tempArr[i];

                if (_lastLegionChatMsg != null)
                {
                    if ((cdata.Time - _lastLegionChatMsg.Time) > 300)
                    {
                        ChatMessage csdata = new ChatMessage(cdata.Time);
                        _uiChatContainer.AppendDatas(csdata, false, true);
                    }
                }

                _lastLegionChatMsg = cdata;
                _uiChatContainer.AppendDatas(_lastLegionChatMsg, false, true);
            }
        }
        else if (cmd.Equals("Chat_RefreshLegionChatMessages"))
        {
            UpdateMessageList(false);
        }
        else if (cmd.Equals("Chat_NeedUpdateLegionChat"))
        {
            RqtGetAllLegionChatMessage request = new RqtGetAllLegionChatMessage();
            request.Exec();
        }
        else if (cmd.Equals("Legion_OutLegion"))//离开军团
        {
            // After the player leaves the legion, the chat window is reopened on the world chat
            // page.
            UIManager.Instance.ShowWindow(WINDOW_DEF.ChatWindow, ChatWindow.PageIndex.WorldChat);
        }
        else if (cmd == "Translate_Complete")
        {
            //断开的消息需要重算位置
            UpdateMessageList(true);
        }
        else if (cmd == "PlayerLogin")//登陆确定
        {
            // Rebuilds from the manager's list after login, without keeping the scroll position.
            UpdateMessageList();
        }
    }        
    #endregion

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
       
    }

    public static GameObject ShowGameObject(Transform parent, int pageIndex)
    {
        // Loaded synchronously, so the component can be configured as soon as this returns.
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Chat/ChatPanel.prefab");
        obj.transform.SetParent(parent, false);
        // As the first sibling, the panel comes before the window's other children and renders
        // beneath them.
        obj.transform.SetAsFirstSibling();
        ChatPanel win = obj.GetComponent<ChatPanel>();
        // Setting the page here also loads that page's messages through the setter.
        win.WindowPage = pageIndex;
        return obj;
    }
}
