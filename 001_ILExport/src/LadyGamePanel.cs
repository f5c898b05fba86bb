/*
 * Runs the intimacy mini-game panel for one lady. It shows an intimacy bar with a marker for each
 * costume unlock threshold, the rose count against its limit, and an optional hard-mode selector,
 * and it hands the game itself to LadyGameDesktop. ShowEnabel sets the lady, rebuilds the display
 * through UpdateDisplay, and slides and fades the panel in or out. PlayGameButtonClick checks the
 * rose cost and starts the desktop game, and GameOver brings back the play controls.
 * DynamUpdateDisplay refreshes the values that change during play and also runs on
 * "Player_RoseUpdate" commands.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Core;
public class LadyGamePanel : NetWorkCmdComponent
{
    [SerializeField]
    private UIButton intimacyFlagMode = null;
    [SerializeField]
    private ProgressBar intimacyProgress = null;
    [SerializeField]
    private UIText intimacyProgressTxt = null;
    [SerializeField]
    private UIText unlockSkillTxt = null;

    [SerializeField]
    private UIText roseTxt = null;
    [SerializeField]
    private Buttongroup modeButtonGroup = null;

    [SerializeField]
    private RectTransform uipanel = null;
    [SerializeField]
    private RectTransform operatePanel = null;
    [SerializeField]
    private LadyGameDesktop desktop = null;
    [SerializeField]
    private UIText ladyTalkText = null;
    [SerializeField]
    private UIButton playButton = null;
    [SerializeField]
    private UIButton helpButton = null;
    private Lady m_lady = null;
    /// <summary>
    /// Backing field for IsShow; ShowEnabel compares against it to skip the animation when the
    /// requested state is already set.
    /// </summary>
    private bool td;
    public bool IsShow
    {
        set
        {
            td = value;
        }
        get
        {
            return td;
        }
    }
    /// <summary>
    /// Threshold marker buttons; element 0 is the intimacyFlagMode template itself, and later
    /// elements are clones of it.
    /// </summary>
    private List<UIButton> flags = null;

    private void Start()
    {
        this.RegistCmd("VIP_DISABLE");
        this.RegistCmd("Player_RoseUpdate");

        modeButtonGroup.listener = new System.Action<RadioButton>(GameModeButtonGroupHandler);
    }

    private void UpdateDisplay()
    {
        ModeUpdateDisplay();
        // The first threshold in this list gets no marker, and markers are drawn only for entries
        // 1 onward.
        List<int> intimacys = m_lady.GettClothesIntimacy();
        // On the first call the list is seeded with the template, so the template is reused as the
        // first marker.
        if (flags == null || flags.Count == 0)
        {
            flags = new List<UIButton>() { intimacyFlagMode };
            intimacyFlagMode.gameObject.SetActive(true);
        }

        // Example: thresholds [0, 100, 300] give count 2, so two markers are shown, labelled 100
        // and 300.
        int count = intimacys.Count - 1;
        //根据前段搜藏数量大年数量销毁或者创建
        if (flags.Count > count)
        {
            // Extra markers are destroyed. Index 0 is the template itself, so with one threshold
            // it is only hidden and kept for later clones.
            for (int i = flags.Count - 1; i >= count; i--)
            {
                if (i == 0)
                {
                    flags[i].gameObject.SetActive(false);
                }
                else
                {
                    GameObject.Destroy(flags[i].gameObject);
                }
                flags.RemoveAt(i);
            }
        }
        else if (flags.Count < count)
        {
            // Missing markers are cloned from the template under the same parent, so they share
            // its layout space.
            for (int i = flags.Count; i < count; i++)
            {
                flags.Add(GameObject.Instantiate(intimacyFlagMode, intimacyFlagMode.transform.parent, false));
            }
        }

        // Markers use the same mapping as the bar, intimacy / max * 0.85 + 0.15, scaled by the bar
        // width. With max 1000, threshold 300 and width 400, that is (0.255 + 0.15) * 400 = 162.
        float width = (intimacyProgress.transform as RectTransform).rect.width;
        for (int i = 0; i < count; i++)
        {
            //挂点
            RelativeRectEx.RelativeRect(flags[i].transform, intimacyFlagMode.transform.parent
                , new Vector3(0, 0.5f, ((float)intimacys[i + 1] / m_lady.t_maxIntimacy * 0.85f + 0.15f) * width)
                , new Vector3(0.5f, 0, 6));
            flags[i].Text = intimacys[i + 1].ToString();
            // A marker is grayed while its threshold is above the lady's current intimacy.
            flags[i].SetGray(intimacys[i + 1] > m_lady.Intimacy,false);
        }
        // A nonzero GameType makes the desktop resume that game and hides the play controls; zero
        // hides the desktop and shows them.
        if (m_lady.GameType > 0)
        {
            desktop.ContinueGame(m_lady);
            operatePanel.gameObject.SetActive(false);
        }
        else
        {
            desktop.gameObject.SetActive(false);
            operatePanel.gameObject.SetActive(true);
        }
        ladyTalkText.transform.parent.gameObject.SetActive(false);
        DynamUpdateDisplay();
    }

    private void DynamUpdateDisplay()
    {
        int nextIntimacy = m_lady.GetNextUnlockSkillIntimacy();
        // A value of 0 from GetNextUnlockSkillIntimacy leaves the unlock hint empty.
        unlockSkillTxt.text = (nextIntimacy == 0 ? "" : Language.Trans("##1663", nextIntimacy));
        // Any intimacy above zero puts the bar at 15% or more, which matches the marker mapping.
        // For example, 500 of 1000 gives 0.5 * 0.85 + 0.15 = 0.575; zero shows an empty bar.
        if (m_lady.Intimacy > 0)
        {
            intimacyProgress.Percent = (float)m_lady.Intimacy / m_lady.t_maxIntimacy * 0.85f + 0.15f;
        }
        else
        {
            intimacyProgress.Percent = 0;
        }
        intimacyProgressTxt.text = string.Format("{0}/{1}", m_lady.Intimacy, m_lady.t_maxIntimacy);
        roseTxt.text = string.Format("{0}/{1}", Player.Instance.Rose, Player.Instance.Property.GetValue(StatusPropertyType.RoseLimitAdd));
        //计算未解锁
        List<int> intimacys = m_lady.GettClothesIntimacy();
        // Each marker i reads threshold i + 1, matching the sizing done in UpdateDisplay.
        for (int i = 0; i < flags.Count; i++)
        {
            flags[i].SetGray(intimacys[i + 1] > m_lady.Intimacy,false);
        }
    }

    private void ModeUpdateDisplay()
    {
        // The mode selector appears only when the LadyHardGameMode property equals 1; otherwise
        // the game type is forced to 1.
        if (Player.Instance.Property.GetValue(StatusPropertyType.LadyHardGameMode) == 1)
        {
            modeButtonGroup.gameObject.SetActive(true);
            modeButtonGroup.SetSelectBtn(m_lady.CurrentGameType);
        }
        else
        {
            modeButtonGroup.gameObject.SetActive(false);
            m_lady.CurrentGameType = 1;
        }
    }

    public void PlayGameButtonClick()
    {
        // When roses are short, the game is not started and a tip shows the rose cost instead.
        if (Player.Instance.Rose >= m_lady.GetRoseCost())
        {
            operatePanel.gameObject.SetActive(false);
			if(Player.Instance.SetMgr.IsOpenMusicEff())AudioManager.Instance.PlaySound("Audio/Hero/HeroLevel.wav",1);
            desktop.StartGame(m_lady);
            if (GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_LADY_GAME))
            {
                GuideTrigger.Get(playButton.gameObject).Continue();
            }
            Player.Instance.GuideCensusManager.SendCensus(34);
        }
        else
        {
            TipsCoontrol.Show(Language.Trans("##1674", m_lady.GetRoseCost()), 24);
        }
    }

    public void GameOver()
    {
        operatePanel.gameObject.SetActive(true);
        desktop.gameObject.SetActive(false);
        DynamUpdateDisplay();
    }

    public void HelpButtonClick()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.CSDHelpWindow);
    }

    public void HeartButtonClick()
    {
        TipsDescCoontrol.Show(m_lady.Desc, m_lady.Name, UIManager.Instance.UICamera.WorldToScreenPoint(helpButton.transform.position), 0, 100, TextAnchor.UpperLeft);
    }

    public void RoseAddButtonClick()
    {
        var props = Player.Instance.PropMgr.GetPresetProps(CommonCfgType.PROP_ROSE_PRESET, true);
        if (props.Count > 0)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.PropQuickUseWindow, (byte)1, props);
        }
        else
        {
            int giftIndex = Player.Instance.PayGiftManager.GetGiftIndex(PayGift.PayGiftType.Rose);
            UIManager.Instance.ShowWindow(WINDOW_DEF.PayGiftWindow, giftIndex);
        }
    }

    public void  ShowEnabel(bool enable,Lady lady)
    {
        m_lady = lady;
        UpdateDisplay();
        // The lady and the display are refreshed on every call, but the slide animation runs only
        // when visibility changes.
        if (enable == IsShow)
        {
            return;
        }
        IsShow = enable;
        // Tweens still running on the panel and its CanvasGroup are killed, so a toggle in the
        // other direction starts from the current position.
        uipanel.DOKill();
        uipanel.GetComponent<CanvasGroup>().DOKill();
        float distance = 1000;
        if (IsShow)
        {
            float endValue = 500;
            // The duration is the remaining distance at 1000 units per second. From y = 0 it is
            // 0.5 s; from y = 200 it is 0.3 s.
            float duration = (endValue- uipanel.anchoredPosition.y) / distance;
            uipanel.GetComponent<CanvasGroup>().DOFade(1, duration);
            //自动弹出面板播放AS
            if (GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_LADY_GAME))
            {
                // Input is masked during the slide. After it ends, the guide is attached to the
                // play button if no game is running, or is handed to the desktop otherwise.
                UIManager.Instance.ShowMask();
                uipanel.DOAnchorPosY(endValue, duration, false).onComplete = ()=> {
                    UIManager.Instance.HideMask();
                    GuideTrigger step = null;
                    if (lady.GameType == 0)
                    {
                        step = GuideTrigger.Attach(playButton.gameObject);
                        step.GuideID = GuideEnum.STEP_LADY_GAME;
                        step.Priority = GuidePriority.LEVEL_2;
                    }
                    else
                    {
                        desktop.NewguideAddTriggle().UpdateState();
                    }
                };
            }
            else
            uipanel.DOAnchorPosY(endValue, duration, false);
        }
        else
        {
            // Hiding moves back to y = 0 at the same speed, so from y = 500 it takes 0.5 s.
            float duration = (uipanel.anchoredPosition.y) / distance;
            uipanel.GetComponent<CanvasGroup>().DOFade(0, duration);
            uipanel.DOAnchorPosY(0, duration, false);
        }
    }

    public void ShowLadyTalk(string msg)
    {
        // Timers still pending are stopped before the new message is shown; a new 2-second delay
        // then hides the bubble.
        StopAllTime();
        ladyTalkText.transform.parent.gameObject.SetActive(true);
        ladyTalkText.text = msg;
        DelayTime(2.0f, (interval) =>
        {
            ladyTalkText.transform.parent.gameObject.SetActive(false);
        });
    }

    private void GameModeButtonGroupHandler(RadioButton btn)
    {
        // The button's index is used directly as the game type.
        m_lady.CurrentGameType = (byte)btn.Index;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "VIP_DISABLE")
        {
            // When VIP is disabled, hard-mode availability is checked again, which may force game
            // type 1.
            ModeUpdateDisplay();
        }
        else if (cmd == "Player_RoseUpdate")
        {
            DynamUpdateDisplay();
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {

    }
}
