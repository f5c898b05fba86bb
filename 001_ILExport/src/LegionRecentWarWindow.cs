/*
 * Lists the legion's recent war messages. Start hides the empty tip and requests the list. Each
 * response to that request feeds LegionWarMsg into the loop list, or shows the tip when the list
 * is empty, and then marks the messages as read.
 */
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Core;
public class LegionRecentWarWindow : UIWindow {

    [SerializeField]
    private LoopListController _uiLoopItemContent = null;


    [SerializeField]
    private GameObject tip = null;


    protected override void Awake()
    {
        base.Awake();

        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        tip.SetActive(false);

        new RqtGetLegionRecentWar().Exec();
    }

    private void UpdateItem()
    {
        var legionSelf = Player.Instance.LegionMgr.Self;
        List<LegionMessage> msgList = legionSelf.LegionWarMsg;
        bool isHave = msgList.Count > 0;
        if (isHave)
        {
            _uiLoopItemContent.SetDatas<LegionMessage>(msgList);
        }
        tip.SetActive(!isHave);
        // Marking the messages read happens on every refresh, even when the list is empty.
        legionSelf.SetLegionWarMsgReaded();
        
    }


    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
    }


    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);

        if (requester is RqtGetLegionRecentWar)
        {
            // Runs whatever the response holds, since only the requester type is checked.
            UpdateItem();
        }
    }
}
