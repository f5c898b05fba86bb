/*
 * Shows the rewards in the player's own legion military reward list. Start sets the flag, wires
 * the open-all button and requests the reward list. The UI is built when that request's handler
 * gets a null response, and again on each Legion_MilitaryRemoveReward command. Each rebuild
 * destroys the old item views, sorts the rewards and creates one MilitaryAwardtItem per reward.
 * Legion_OutLegion closes every window and opens the legion list.
 */
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Core;
public class LegionMilitaryAwardWindow : UIWindow {

     [SerializeField]
     private Text legionName = null;

     [SerializeField]
     private ProgressBar militaryBar = null;

     [SerializeField]
     private Text militaryBarCount = null;
    
     [SerializeField]
     private Transform itemTf = null;

     [SerializeField]
     protected LegionFlagView _uiFlag;

     [SerializeField]
     private UIButton refreshBtn = null;

     [SerializeField]
     private GameObject tipObj = null;

     protected override void Awake()
     {
         base.Awake();

         //返回
         backButton.onClick.AddListener(Close);

         Debug.Log("awake");
     }

     protected override void Start()
     {
        LegionSelf legion = Player.Instance.LegionMgr.Self;
        _uiFlag.Data = legion.Flag;

        refreshBtn.onClick.AddListener(Onclick_ClearAll);

        new RqtGetLegionMilitaryAward().Exec();

        this.RegistCmd("Legion_MilitaryRemoveReward");
        this.RegistCmd("Legion_OutLegion");
     }

     private void UpdateUI()
     {
        ClearViews();

        LegionSelf legion = Player.Instance.LegionMgr.Self;

        legionName.text = Language.Trans("##14181", legion.Name);

        int[] expList = CommonConfig.GetConfig(CommonCfgType.LEGION_LEVEL_EXP).Datas;

        // The bar's target is the config entry at Level + 1, so the config array must be longer
        // than Level + 1. For example, level 3 with 1,500 exp against an entry of 6,000 fills the
        // bar to 0.25.
        int maxExp = expList[legion.Level + 1];
        militaryBar.Percent = (float)legion.MilitaryExp / (float)maxExp;
        militaryBarCount.text = Language.Trans("##14190", string.Format("{0:N0}", legion.MilitaryExp), string.Format("{0:N0}", maxExp));
        List<LegionMilitaryReward> rewards = legion.LegionMilitaryAwardList;
       
        bool b = rewards.Count > 0;
        if (b)
        {
            // Sorts in descending order of remaining time, so rewards with 30 and 90 left end up
            // as 90 then 30.
            rewards.Sort((x,y)=> { return y.GetRemainingtime() - x.GetRemainingtime(); });
            for (int i=0;i<rewards.Count;++i)
            {
                MilitaryAwardtItem.Create(itemTf, rewards[i]);
            }
        }

        // With no rewards the tip shows and the open-all button is grayed and disabled; otherwise
        // the reverse.
        tipObj.SetActive(!b);
        refreshBtn.SetGray(!b);
        Debug.LogFormat("变量状态：{0} 按钮置灰状态：{1}",b,refreshBtn.IsGray);
        refreshBtn.interactable = b;
    }

     /// <summary>
     /// 一键开启
     /// </summary>
     private void Onclick_ClearAll()
     {
        new RqtOpenAllMilitaryReward().Exec();
     }

     public override void HandlerCmd(string cmd, params object[] args)
     {
         base.HandlerCmd(cmd, args);

        if (cmd == "Legion_MilitaryRemoveReward")
        {
            // The first argument is cast to int, so this command must carry an int in args[0].
            Debug.LogFormat("收到{0}移除军事奖励命令，刷新UI,参数id：{1}",cmd,(int)args[0]);
            UpdateUI();
        }

        if(cmd == "Legion_OutLegion")
        {
            UIManager.Instance.CloseAllWindows();
            UIManager.Instance.ShowWindow(WINDOW_DEF.LegionListWindow, LegionListWindow.PageIndex.LegionList);
        }
     }

     private void ClearViews()
     {
        int childCount = itemTf.childCount;

        // Removes every item view under itemTf before a rebuild. Destroy is deferred to the end of
        // the frame, so the childCount read before the loop still matches.
        for (int i = childCount - 1;i >= 0;--i)
        {
            GameObject.Destroy(itemTf.GetChild(i).gameObject);
        }
     }
    
     public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
     {
        base.HandlerNetWorkCmd(requester, response);

        if (requester is RqtGetLegionMilitaryAward)
        {
            if (response == null)
            {
                UpdateUI();
            }
        }
    }
}
