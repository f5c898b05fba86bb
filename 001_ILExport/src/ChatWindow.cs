/*
 * A two-tab chat window that creates one ChatPanel per tab and guards the legion tab. A tab change
 * on the legion tab is accepted only if the player belongs to a legion. When a tab is accepted,
 * ChatPanel.Index is updated so the matching panel takes live messages; when it is refused, the
 * selection goes back to the last accepted tab.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Core;


public class ChatWindow : BasePageWindow
{
    public enum PageIndex
    {
        WorldChat = 0,//世界聊天
        LegionChat,//军团聊天
    }

    protected override void Start()
    {
        
        (btngroup.buttons[0].transform.Find("Text")).GetComponent<Text>().text = Language.Trans("##Chat_WindowPanel1");//世界聊天
        (btngroup.buttons[1].transform.Find("Text")).GetComponent<Text>().text = Language.Trans("##Chat_WindowPanel2");//公会聊天
        base.Start();
        titleText.text = Language.Trans("##Chat_WindowTitle");//聊天窗口
    }

    private RadioButton chooseBtn = null;
    public override void SetInitParams(params object[] args)
    {
        // With no arguments the current page is kept; otherwise args[0] is the page index, as
        // passed by ChatPanel with PageIndex.WorldChat.
        if (args.Length == 0) return;
        currentIndex = (int)args[0];
    }

    public override void ReShow(params object[] args)
    {
        base.ReShow(args);
        // Runs after the base reshow, so the requested page index is applied to the window that is
        // shown again.
        SetInitParams(args);
       
    }

    protected override GameObject InitCreatePage(int index)
    {
        GameObject cp = null;
        // An index other than 0 or 1 returns null.
        switch (index)
        {
            case 0:
                {
                    cp = ChatPanel.ShowGameObject(transform,0);
                }
                break;
            case 1:
                {
                    cp = ChatPanel.ShowGameObject(transform,1);
                }
                break;
        }
        return cp;
    }

    protected override void ButtonGroupHandler(RadioButton btn)
    {
        bool b = true;
        if (btn.Index == 1)
        {
            // A missing legion record or an Id of zero or less counts as not being in a legion.
            if (Player.Instance.LegionMgr.Self == null || Player.Instance.LegionMgr.Self.Id <= 0)
            {
                TipsCoontrol.Show(Language.Trans("##14160"));//还没有加入公会,不能发言
                b = false;
            }
            else
            {
                // Opening the legion tab as a member asks the server for the latest legion
                // message.
                RqtGetLastLegionChatMessage request = new RqtGetLastLegionChatMessage();
                request.Exec();
            }
        }
        if (b)
        {
            chooseBtn = btn;
            // Shared with every ChatPanel, each of which compares it with its own page before
            // appending incoming messages.
            ChatPanel.Index = btn.Index;
            base.ButtonGroupHandler(btn);
        }
        else
        {
            // chooseBtn is set only after a tab is accepted; before that, world chat is selected.
            btngroup.SetSelectBtn(chooseBtn != null ? chooseBtn.Index : (int)PageIndex.WorldChat);
        }
    }
}
