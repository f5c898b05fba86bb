/*
 * Shows a one-line preview of the newest chat message for the page selected in ChatPanel, and
 * opens the chat window when the menu is chosen. Start registers the chat commands and draws the
 * first preview. HandlerCmd redraws it when world or legion messages arrive or refresh, and when
 * the chat window closes. SetTextWithEllipsis fits the sender prefix and message into the width of
 * the Text's RectTransform.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageMenu : BaseMenu
{
    /// <summary>
    /// ChooseMenu casts this sid to WINDOW_DEF to open the chat window, and the UI_CloseWindow
    /// handler compares it with the closed window's Key.Sid.
    /// </summary>
    private const int ChatWindowSid = 150;

    [Header("聊天预览窗口")]
    [SerializeField] protected Text _uiChatMessageText = null;

    private void Start()
    {
        this.RegistCmd("Chat_ReceiveMessages");//接收世界聊天消息
        this.RegistCmd("Chat_RefreshMessages");//刷新世界聊天消息
        this.RegistCmd("Chat_ReceiveLegionChatMessages");//接收军团聊天消息
        this.RegistCmd("Chat_RefreshLegionChatMessages");//刷新军团聊天消息
        this.RegistCmd("UI_CloseWindow");//监听窗体关闭, 聊天窗口会查看已读, 此处需要响应 清除红点事件

        UpdateChatMessage();
    }

    /// <summary>
    /// 更新聊天消息
    /// </summary>
    public void UpdateChatMessage()
    {
        List<ChatMessage> list = null;
        string channel = null;
        // The list and channel label follow ChatPanel.Index, which is also the value ChooseMenu
        // passes when it opens the window.
        if (ChatPanel.Index == (int)ChatWindow.PageIndex.WorldChat)
        {
            list = Player.Instance.ChatMgr.MessageList;
            channel = Language.Trans("##Chat_WindowPanel1");
        }
        else if (ChatPanel.Index == (int)ChatWindow.PageIndex.LegionChat)
        {
            list = Player.Instance.ChatMgr.LegionChatMsgList;
            channel = Language.Trans("##Chat_WindowPanel2");
        }

        if (list.Count > 0)
        {
            // 获取最新的一条消息
            var message = list[list.Count - 1];
            // The prefix replaces the plain channel label. System messages use the ##14369 sender
            // text, and players without a legion short name show only their name. All other
            // senders have the short name and player name formatted together through ##14309.
            channel = Language.Trans("##14367",
                channel,
                message.Type == ChatMessageType.System ? Language.Trans("##14369") : string.IsNullOrEmpty(message.LegionShortName) ? message.PlayerName : Language.Trans("##14309", message.LegionShortName, message.PlayerName));
            string text = message.IsShowTranslated ? message.TranslatedMessage : message.Message;
            SetTextWithEllipsis(_uiChatMessageText, channel, text);
        }
        else
        {
            _uiChatMessageText.text = null;
        }
    }

    /// <summary>
    /// 点击
    /// </summary>
    /// <param name="page"></param>
    /// <param name="args"></param>
    public override void ChooseMenu(int page, params object[] args)
    {
        // The page and args parameters are ignored; the window opens on the page given by
        // ChatPanel.Index.
        UIManager.Instance.ShowWindow((WINDOW_DEF)ChatWindowSid, ChatPanel.Index);
    }

    /// <summary>
    /// 指令处理
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="args"></param>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        switch (cmd)
        {
        
            case "Chat_ReceiveMessages":
            case "Chat_RefreshMessages":
            case "Chat_ReceiveLegionChatMessages":
            case "Chat_RefreshLegionChatMessages":
                UpdateChatMessage();
                break;

            //收到聊天窗口关闭指令
            case "UI_CloseWindow":
                var window = args[0] as UIWindow;
                if (window.Key.Sid == ChatWindowSid)
                {
                    //修正主界面红点
                    UpdateChatMessage();
                }
                break;
        }
    }

    /// <summary>
    /// 设置带省略号的文本
    /// </summary>
    /// <param name="textComponent"></param>
    /// <param name="channel"></param>
    /// <param name="message"></param>
    private void SetTextWithEllipsis(Text textComponent, string channel, string message)
    {
        string text = channel + message;
        // The combined text is assigned before measuring, so the component already holds channel
        // plus message when it is passed to StripLength below.
        textComponent.text = text;
        //取得消息昵称长度
        int channelLeng = StringUtil.GetTextLeng(textComponent, channel);
        int messageLeng = StringUtil.GetTextLeng(textComponent, message);
        int textLeng = channelLeng + messageLeng;
        //取得获得文本被设置的组件的长度
        int compLeng = (int)textComponent.GetComponent<RectTransform>().rect.size.x;
        //昵称消息总长度 大于组件长度时
        if (textLeng > compLeng)
        {
            //去掉超出范围的字符串
            text = StringUtil.StripLength(textComponent, compLeng);
            //去掉昵称部分的字符串
            message = text.Substring(channel.Length, text.Length - channel.Length - 1);
            //增加省略号
            message = Language.Trans("##14366", message);
        }
        textComponent.text = Language.Trans("##14375", channel, message);
    }
}
