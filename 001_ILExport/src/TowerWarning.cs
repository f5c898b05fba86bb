/*
 * Shows a blinking tower warning button while `Player.Instance.TowerMgr.TowerAtkWarning` is set,
 * and hides it otherwise. `Start` registers for two tower commands, hooks the child button to
 * `Onclick_TowerWarning` and runs `UpdataDisplay` once. Both commands lead back to
 * `UpdataDisplay`, which also calls `WarningFrame.Show` and starts the `Twinkle` fade loop.
 * Clicking opens the tower window's Warning page, but only when the LiaoWangTa building is open
 * with a level above 0.
 */
using UnityEngine;
using DG.Tweening;
using Core;
using UnityEngine.UI;

/// <summary>
/// 哨塔警告
/// </summary>
public class TowerWarning : CmdComponent
{
    private CanvasGroup canvasGroup;

    #region 初始化功能

    /// <summary>
    /// 初始化功能
    /// </summary>
    private void Start()
    {
        this.RegistCmd("Tower_ReceiveMessages");
        this.RegistCmd("Tower_RemoveComplete");
        ((Button)gameObject.GetComponentInChildren<UIButton>()).onClick.AddListener(Onclick_TowerWarning);
        // `canvasGroup` has to be found before `UpdataDisplay` runs, because the blink reads and
        // fades its alpha.
        canvasGroup = this.transform.GetComponentInChildren<CanvasGroup>();
        UpdataDisplay();
    }

    /// <summary>
    /// UI更新
    /// </summary>
    private void UpdataDisplay()
    {
        if (Player.Instance.TowerMgr.TowerAtkWarning)
        {
            WarningFrame.Show();
            gameObject.SetActive(true);

            // Alpha is reset to 0 so the first fade always runs from invisible to fully shown.
            canvasGroup.alpha = 0;
            Twinkle(1);
        }

        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 哨塔警告的闪烁
    /// </summary>
    /// <param name="endAlpha">0-1</param>
    private void Twinkle(int endAlpha)
    {
        if (Player.Instance.TowerMgr.TowerAtkWarning)
        {
            // Each fade lasts 0.5 s, and its completion callback starts the fade toward the other
            // end, so one 0 → 1 → 0 cycle takes one second. The loop ends at the first step that
            // finds the flag cleared.
            canvasGroup.DOFade(endAlpha, 0.5f).OnComplete(() =>
           {
               if (endAlpha == 1)
               {
                   Twinkle(0);
               }
               else
               {
                   Twinkle(1);
               }
           });
        }

        else
        {
            gameObject.SetActive(false);
        }
    }

    #endregion

    #region 按钮功能

    /// <summary>
    /// 点击哨塔警告
    /// </summary>
    public void Onclick_TowerWarning()
    {
        Building tmpBuilding = Player.Instance.City.GetFuncBuilding(BuildingType.LiaoWangTa);

        // The building must be both open and above level 0; otherwise only a tip is shown and no
        // window opens.
        if (tmpBuilding.IsOpen() && tmpBuilding.Level > 0)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.TowerWindow, TowerWindow.PageIndex.Warning);
        }
        else {
            TipsCoontrol.Show(Language.Trans("##14377"));
        }
    }
    #endregion

    #region 命令相关
    public override void HandlerCmd(string cmd, params object[] args)
    {
        // Both commands run the same refresh, and the flag read inside `UpdataDisplay` decides
        // between show and hide.
        if (cmd == "Tower_ReceiveMessages")
        {
            Debug.LogFormat("收到哨塔的推送消息的回调：{0}", cmd);
            UpdataDisplay();
        }
        if (cmd == "Tower_RemoveComplete")
        {
            Debug.LogFormat("收到哨塔的移除消息的回调：{0}", cmd);
            UpdataDisplay();
        }
    }

    #endregion
}
