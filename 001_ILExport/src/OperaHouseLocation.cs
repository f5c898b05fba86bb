/*
 * Runs the opera house building. A click opens the lady window directly, with no verify check. The
 * class also keeps a rose bubble in step with player state. Start registers for login, rose and
 * daily-state commands and runs a first update, and each of those commands then creates or removes
 * the bubble.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class OperaHouseLocation : FunctionBuildingLocation
{
    /// <summary>
    /// 小玫瑰气泡
    /// </summary>
    protected RoseBubble _uiRoseBubble = null;
    
    public override void OpenWindow()
    {
        GuideTrigger[] gts = this.gameObject.GetComponents<GuideTrigger>();
        // Only the first trigger with the lady-game step is continued, so that guide step advances
        // as the window opens.
        for (int i = 0; i < gts.Length; i++)
        {
            if (gts[i].GuideID == GuideEnum.STEP_LADY_GAME)
            {
                gts[i].Continue();
                break;
            }
        }
        Player.Instance.GuideCensusManager.SendCensus(32);
        UIManager.Instance.ShowWindow(WINDOW_DEF.LadyWindow);
    }

    protected override void Start()
    {
        base.Start();
        this.RegistCmd(CMDDef.PlayerLogin);
        this.RegistCmd(CMDDef.Player_RoseUpdate);
        this.RegistCmd(CMDDef.DailyStateUpdate);
        UpdateState();
    }

    public override void OnClick()
    {
        Debug.LogFormat("建筑被点击：{0}", _type.ToString());
        GetComponent<HintEmlent>()?.CloseHint();
        OpenWindow();
    }

    protected virtual void UpdateState()
    {
        UpdateRoseBubble();
    }

    /// <summary>
    /// 更新玫瑰气泡
    /// </summary>
    protected virtual void UpdateRoseBubble()
    {
        // The bubble shows while the player has any roses or while daily state entry 10 reads 0.
        // It is removed only when neither holds.
        if (Player.Instance.Rose > 0 || Player.Instance.DailyState.GetState(10) == 0)
        {
            CreateRoseBubble();
        }
        else
        {
            DestroyRoseBubble();
        }
    }
    
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == CMDDef.PlayerLogin)
        {
            UpdateState();
        }
        else if (cmd == CMDDef.Player_RoseUpdate || cmd == CMDDef.DailyStateUpdate)
        {
            UpdateRoseBubble();
        }
    }
    
    /// <summary>
    /// 建立小玫瑰气泡
    /// </summary>
    protected RoseBubble CreateRoseBubble()
    {
        // The null check makes repeated updates reuse a single bubble. The new bubble is given a
        // back reference to this location.
        if (_uiRoseBubble == null)
        {
            GameObject asset = ResourceManager.Instance.GetAsset<GameObject>("RoseBubble");
            _uiRoseBubble = GameObject.Instantiate(asset, transform, false).GetComponent<RoseBubble>();
            _uiRoseBubble.GetComponent<RectTransform>().anchoredPosition = _bubbleAnchoredPosition;
            _uiRoseBubble.Location = this;
        } 
        return _uiRoseBubble;
    }
    
    /// <summary>
    /// 销毁“小玫瑰气泡”
    /// </summary>
    protected void DestroyRoseBubble()
    {
        if (_uiRoseBubble != null)
        {
            Destroy(_uiRoseBubble.gameObject);
            // Clearing the field lets CreateRoseBubble build again later.
            _uiRoseBubble = null;
        }
    }		

}
