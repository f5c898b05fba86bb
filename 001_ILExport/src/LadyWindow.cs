/*
 * Window that pages through the player's ladies, driving LadyDesktop and the side panels. Start
 * registers commands, reads the lady list, shows the first lady without opening the game panel and
 * builds the buff strip. The paging buttons wrap the index, and ChangeShowLady pushes the lady to
 * the desktop, takes a snapshot of the next skill intimacy and updates the title; when
 * GuideTriggerControl.Instance.UnEnable is true it also requests a visit and refreshes the red
 * points. The button group opens the skill, game, date or clothes panels for unlocked ladies.
 * Network responses record visits, start the date curtain and flag new skills, and commands finish
 * dates and refresh the buffs, red points and lady list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;


/// <summary>
/// 女公爵邸
/// </summary>
public class LadyWindow : UIWindow
{
   

    [SerializeField]
    private Buttongroup buttongroup = null;
    [SerializeField]
   
    private LadySkillPanel skillPanel = null;
    [SerializeField]
    private LadyGamePanel gamePanel = null;
    [SerializeField]
    private LadyDesktop ladyDesktop = null;
    [SerializeField]
    private LadyVisitPanel visitPanel = null;
    [SerializeField]
    private LadyExchangeClothesPanel clothesPanel = null;
    [SerializeField]
    private RectTransform buffPanel = null;

    /// <summary>
    /// Index into ladies; the paging buttons keep it between 0 and Count - 1.
    /// </summary>
    private List<Lady> ladies = null;
    private int index = 0;
    //拜访状态
    private int visitStataus = 0;
    //下一个技能解锁的亲密度值
    private int nextUnlockSkill = 0;

    /// <summary>
    /// Award from a successful date response, kept until Lady_Sex_Complete shows it and clears it.
    /// </summary>
    private AwardData dateAward;


    protected override void Start()
    {
        base.Start();

        ExtensionICmdReceiver.RegistCmd(this, "Lady_Sex_Complete");
        ExtensionICmdReceiver.RegistCmd(this, "BaseGain_RemoveBuff");
        ExtensionICmdReceiver.RegistCmd(this, "BaseGain_RefreshBuff");
        ExtensionICmdReceiver.RegistCmd(this, "Lady_Begain_Exchange");
        ExtensionICmdReceiver.RegistCmd(this, "Player_RoseUpdate");
        ExtensionICmdReceiver.RegistCmd(this, "PlayerLogin");


        buttongroup.listener = ButtonGroupHadnler;

        // Runs before the list is read and the first lady is shown.
        Player.Instance.LadyMgr.TestUnlockLady();
        ladies = Player.Instance.LadyMgr.GetLadies();
        // Passing false keeps the game panel closed when the window first opens.
        ChangeShowLady(false);

        UpdateBuffDisplay();
    }

    /// <summary>
    /// Button 1 gets a red point when Rose is above 0, and button 2 when daily state 10 is 0, the
    /// same state that case 2 checks before allowing a date; a locked lady clears both.
    /// </summary>
    protected void UpdateRedPoint()
    {
        //显示红点
        //亲密度可领取
        //可约会
        Lady lady = ladies[index];
        if (!lady.Unlock)
        {

            RedPointEx.Get(buttongroup.buttons[1].gameObject, new Vector3(1f, 1f, -10), new Vector3(1f, 1f, -10)).EnablePoint = false;
            RedPointEx.Get(buttongroup.buttons[2].gameObject, new Vector3(1f, 1f, -10), new Vector3(1f, 1f, -10)).EnablePoint = false;
            return;
        }

        RedPointEx.Get(buttongroup.buttons[1].gameObject, new Vector3(1f, 1f, -10), new Vector3(1f, 1f, -10)).EnablePoint = Player.Instance.Rose>0;
        RedPointEx.Get(buttongroup.buttons[2].gameObject, new Vector3(1f, 1f, -10), new Vector3(1f, 1f, -10)).EnablePoint = Player.Instance.DailyState.GetState(10) == 0;
    }

    /// <summary>
    /// 更新状态栏显示
    /// </summary>
    protected void UpdateBuffDisplay()
    {
        // The strip is rebuilt from scratch, one LadyBuffItem per active buff.
        UIUtils.ClearAll(buffPanel);


        List<BaseGain> points = Player.Instance.BaseGainMgr.GetCelebritiesDataFromUsefulDatas();
        for (int i = 0; i < points.Count; i++)
        {
            LadyBuffItem.Create(buffPanel, points[i]);
        }
    }



    /// <summary>
    /// A locked lady only shows her unlock condition. Every path except the guide branch of case 1
    /// ends by unselecting the button.
    /// </summary>
    private void ButtonGroupHadnler(RadioButton btn)
    {
        if (btn == null)
        {
            return;
        }

        if (ladies[index].Unlock)
        {
            switch (btn.Index)
            {
                case 0:
                    skillPanel.ShowEnable(!skillPanel.isShow, ladies[index]);
                    RedPointEx.Get(buttongroup.buttons[0].gameObject).EnablePoint = false;
                    break;
                case 1:
                    // If the skill panel is open, it is swapped for the game panel instead of
                    // toggling the game panel.
                    if (skillPanel.isShow)
                    {
                        skillPanel.ShowEnable(false, null);
                        gamePanel.ShowEnabel(true, ladies[index]);
                    }
                    else
                    {
                        gamePanel.ShowEnabel(!gamePanel.IsShow, ladies[index]);


                        if (GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_LADY_GAME))
                        {
                            GuideTrigger guide = GuideTrigger.Get(btn.gameObject);


                            // GameType 0 continues the guide on its default branch, and any other
                            // type passes 2; returning here leaves the button selected.
                            if (ladies[index].GameType == 0)
                            {
                                guide.Continue();
                            }
                            else
                            {
                                guide.Continue((byte)2);
                            }


                            return;
                        }

                    }


                    break;
                case 2:

                    // A daily state above 0 blocks the date with a tip; otherwise the skill panel
                    // is closed and a date request is sent.
                    if (Player.Instance.DailyState.GetState(10) > 0)
                    {
                        TipsCoontrol.Show(Language.Trans("##1667"));
                    }
                    else
                    {
                        skillPanel.ShowEnable(false, null);
                        new RqtDateLady(ladies[index].Sid).Exec();
                    }



                    // The sound plays whether or not the date request was sent.
                    if (Player.Instance.SetMgr.IsOpenMusicEff())
                        AudioManager.Instance.PlaySound("Audio/Common/AduioFlow.wav");


                    break;
                case 3:
                    skillPanel.ShowEnable(false, null);

                    clothesPanel.Show(ladies[index]);
                    if (GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_LADY_CLOTHES))
                    {
                        GuideTrigger.Get(btn.gameObject).Continue();
                    }

                    Player.Instance.GuideCensusManager.SendCensus(38);

                    break;
                default:
                    break;
            }
            buttongroup.UnSelectBtn();
            return;
        }
        TipsCoontrol.Show(ladies[index].GetConditionDesc());
        buttongroup.UnSelectBtn();
    }





    public void PageLeftButtonClick()
    {
        // Wraps around: with 3 ladies, index 0 goes to 2, and index 2 goes to 1.
        index = index <= 0 ? ladies.Count - 1 : --index;
        ChangeShowLady();
    }

    public void PageRightButtonClick()
    {
        // With 3 ladies, index 2 wraps to 0.
        index = index >= ladies.Count - 1 ? 0 : ++index;
        ChangeShowLady();
    }


    private void ChangeShowLady(bool showGamePanel = true)
    {
        // The desktop's Lady setter refreshes the avatar and curtain on its own.
        ladyDesktop.Lady = ladies[index];
        // Snapshot compared after a correct game answer to detect a newly reached skill threshold.
        nextUnlockSkill = ladies[index].GetNextUnlockSkillIntimacy();


        if (showGamePanel)
        {
            gamePanel.ShowEnabel(ladies[index].Unlock, ladies[index]);
        }

        titleText.text = ladies[index].Name;

        if (!GuideTriggerControl.Instance.UnEnable)
        {
            return;
        }

        VisitLady();


        UpdateRedPoint();
    }

    /// <summary>
    /// Example: for Sid 2 the bit is 4; once a visit response has set it, showing that lady again
    /// sends no request.
    /// </summary>
    protected void VisitLady()
    {
        if (ladies[index].Unlock)
        {
            //没有拜访过
            if ((visitStataus & (1 << ladies[index].Sid)) == 0)
            {
                new RqtVisitLady(ladies[index].Sid).Exec();
            }
        }
    }


    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);


        RqtVisitLady visitLady = requester as RqtVisitLady;
        if (visitLady != null)
        {
            // The bit is set on any response, whatever its code; BuffSid 0 means no buff, so no
            // popup appears.
            visitStataus |= (1 << visitLady.LadySid);
            if (visitLady.BuffSid != 0)
            {
                visitPanel.Show(Player.Instance.LadyMgr.GetLady(visitLady.LadySid), BaseConfig<BaseGain, BaseGainFactory>.CreateEntity(visitLady.BuffSid), visitLady.BuffDuration);
                UpdateBuffDisplay();
            }

            return;
        }


        RqtDateLady dateLady = requester as RqtDateLady;
        if (dateLady != null)
        {
            // The award is held until the curtain finishes, when Lady_Sex_Complete hides the mask
            // and shows it.
            if (dateLady.Code == 0)
            {
                UpdateRedPoint();


 
                gamePanel.ShowEnabel(false, ladies[index]);

                dateAward = dateLady.Award;
                UIManager.Instance.ShowMask(null);
                ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Lady/LadySexCurtain.prefab",transform,false);
            }
            return;
        }

        RqtPlayerGameWithLady ladyGame = requester as RqtPlayerGameWithLady;
        if (ladyGame != null)
        {
            if (ladyGame.Code == 0)
            {
                // If the next unlock intimacy rose above the snapshot, for example from 100 to
                // 200, a skill was reached, so the skill button gets a red point.
                if (ladyGame.IsRight && ladies[index].GetNextUnlockSkillIntimacy() > nextUnlockSkill)
                {
                    RedPointEx.Get(buttongroup.buttons[0].gameObject, new Vector3(1.0f, 0.5f, -30), new Vector3(1.0f, 0.5f, -21)).EnablePoint = true;
                }
            }
            return;
        }

    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == "Lady_Sex_Complete")
        {
            UIManager.Instance.HideMask();

            ShowAward.Show(dateAward, null);

            ladyDesktop.LadyAvator?.PlayeAction(LadyModeControl.ACTION_SEXY);

            dateAward = null;

            return;
        }

        if (cmd == "BaseGain_RemoveBuff" || cmd == "BaseGain_RefreshBuff")
        {
            UpdateBuffDisplay();
            return;
        }

        if (cmd == "Lady_Begain_Exchange")
        {
            gamePanel.ShowEnabel(false, ladies[index]);
            return;
        }

        if (cmd == "Player_RoseUpdate")
        {
            UpdateRedPoint();
            return;
        }

        // The lady list is read again, but index is kept as it was.
        if (cmd == "PlayerLogin")
        {
            UpdateBuffDisplay();
            ladies = Player.Instance.LadyMgr.GetLadies();
            return;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ResourceManager.Instance.UnloadFile(Key.path);
    }

    public override void RealyClose()
    {
        base.RealyClose();
        // Tells the main scene, with this window as the argument, that the building window has
        // closed.
        CMDCenter.DispatchCmd("MainScene_BackFromBuildingWindow", this);
    }

}
