/*
 * Runs the cup-guessing game board. StartGame shows the diamond over cup 2 and plays its reveal;
 * when the reveal finishes, a start request is sent, and a successful reply sets the shuffle
 * Animator's Result parameters. GameAnimaComplete, called when the shuffle ends, either drops the
 * fallen cup or prompts a pick. Picking any cup other than the fallen one sends a play request;
 * the reply places the diamond if the pick is right and plays that cup's result. That result's
 * completion shows a right or wrong line and then ends the game through gameCenter, while the mask
 * blocks input during requests and animations.
 */
using UnityEngine;
using Core;


public class LadyGameDesktop : NetWorkCmdComponent
{
    /// <summary>
    /// 钻石奖励符号
    /// </summary>
    [SerializeField]
    private GameObject diamond = null;
    /// <summary>
    /// 杯子组
    /// </summary>
    [SerializeField]
    private Buttongroup cupButtonGroup = null;
    /// <summary>
    /// 杯子组动画
    /// </summary>
    [SerializeField]
    private Animator playingAnima = null;
    /// <summary>
    /// 杯子管理
    /// </summary>
    [SerializeField]
    private CupAnimaEvent[] cupControls = null;
    /// <summary>
    /// 游戏管理
    /// </summary>
    [SerializeField]
    private LadyGamePanel gameCenter = null;

    /// <summary>
    /// Current round data. FallenCup picks the cup to drop, with 0 meaning none. BingoCup is the
    /// winning cup, used for the guide trigger and the normal-mode animation.
    /// </summary>
    private Lady m_lady = null;

    private void Start() {
        cupButtonGroup.listener = CupClickHandler;
        // Only cups from index 1 upward get the completion callback. Cup indexes from the server
        // and the button group are used directly as array positions.
        for (int i = 1; i < cupControls.Length; i++)
        {
            cupControls[i].AnimaHandler = CupAnimaCompleteEvent;
        }
    }
    

    /// <summary>
    /// 开始游戏
    /// </summary>
    /// <param name="lady"></param>
    public void StartGame(Lady lady) {

        this.gameObject.SetActive(true);
        // Clears the previous round's values; both Result parameters are set again only after a
        // successful start request.
        this.playingAnima.SetInteger("Result_random", 0);
        this.playingAnima.SetInteger("Result_real", 0);

        this.m_lady = lady;
        //显示钻石
        this.diamond.gameObject.SetActive(true);
        // Anchors the diamond to cup 2. Whether the diamond is active later decides between the
        // right and wrong talk lines.
        RelativeRectEx.RelativeRect(this.diamond.transform, this.cupControls[2].transform, new Vector3(0.5f,0.5f) , new Vector3(0.2f , 0));
        //播放揭晓动画
        this.cupControls[2].PlayShow();
        //打开遮罩
        UIManager.Instance.ShowMask();
    }


    /// <summary>
    /// 继续游戏
    /// </summary>
    /// <param name="lady"></param>
    public void ContinueGame(Lady lady) {
        this.playingAnima.SetInteger("Result_random", 0);
        this.playingAnima.SetInteger("Result_real", 0);

        this.gameObject.SetActive(true);
        //遮罩杯子
        for (int i = 1; i < cupControls.Length; i++)
        {
            this.cupControls[i].ToStartBack();
        }
        this.m_lady = lady;
        this.diamond.gameObject.SetActive(false);
        //有落下杯子
        if (m_lady.FallenCup > 0)
        {
            //打开遮罩
            UIManager.Instance.ShowMask();
            //播放落下的杯子
            this.cupControls[m_lady.FallenCup].PlayFallen();
        }
        else
        {
            // The translation key is "##" plus a random entry from the config; every talk line is
            // built this way.
            gameCenter.ShowLadyTalk(Language.Trans("##" + CommonConfig.GetConfig(CommonCfgType.LADY_GAME_START_TALK).GetRandomData()));
        }
    }

    /// <summary>
    /// 杯子选项按钮监听
    /// </summary>
    /// <param name="cup"></param>
    private void CupClickHandler(RadioButton cup) {
        if (cup == null) { return; }
        //选择非落下杯子是才发起请求
        if (cup.Index != this.m_lady.FallenCup)
        {
            //打开遮罩
            UIManager.Instance.ShowMask();
            new RqtPlayerGameWithLady(m_lady, (byte)cup.Index).Exec();
        }
        cupButtonGroup.UnSelectBtn();
    }

    /// <summary>
    /// 杯子动画监听
    /// </summary>
    /// <param name="index"></param>
    /// <param name="eventName"></param>
    private void CupAnimaCompleteEvent(int index, string eventName) {
        if (eventName == CupAnimaEvent.EVENT_SHOWCOMPLETE)
        {
            this.diamond.gameObject.SetActive(false);
            // The mask from StartGame stays up until the start reply or a later animation hides
            // it.
            new RqtStartGameWithLady(m_lady).Exec();
        }
        else if (eventName == CupAnimaEvent.EVENT_FALLENCOMPLETE)
        {        //游戏落下杯子结束
            UIManager.Instance.HideMask();
            // During the lady-game guide step, a guide trigger is attached to the winning cup in
            // place of the talk line.
            if (GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_LADY_GAME))
            {
                NewguideAddTriggle();
            }
            else
            {
                gameCenter.ShowLadyTalk(Language.Trans("##" + CommonConfig.GetConfig(CommonCfgType.LADY_GAME_START_TALK).GetRandomData()));
            }
            
        }
        else
        {
            //播放结果
            if (diamond.activeSelf)
            {
                gameCenter.ShowLadyTalk(Language.Trans("##" + CommonConfig.GetConfig(CommonCfgType.LADY_GAME_RIGHT_TALK).GetRandomData()));
            }
            else
            {
                gameCenter.ShowLadyTalk(Language.Trans("##" + CommonConfig.GetConfig(CommonCfgType.LADY_GAME_WRONG_TALK).GetRandomData()));
            }
            // After 0.5 s the mask is dropped and the cups reset, GameOver is scheduled 0.05 s
            // later, and a pending guide step is completed.
            DelayTime(0.5f, delegate(float t)
            {
                UIManager.Instance.HideMask();
                for (int i = 1; i < cupControls.Length; i++)
                {
                    this.cupControls[i].ToStartBack();
                }
                //延迟调用是为了将cpu的牌合回去后在弹出结算界面
                DelayTime(0.05f, delegate(float t1)
                {
                    gameCenter.GameOver();
                }, true);
                if (GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_LADY_GAME))
                {
                    GuideTriggerControl.Instance.CompleteGuide(GuideEnum.STEP_LADY_GAME);
                }
            }, true);
        }
    }

	/// <summary>
	/// 游戏动画完成之后的回调
	/// </summary>
	public void GameAnimaComplete()
	{
		//完成之后将所有的动画状态全部改为不执行状态
		this.playingAnima.SetInteger("Result_random", 0);
		this.playingAnima.SetInteger("Result_real", 0);
        // Same branching as ContinueGame: drop the fallen cup if there is one, else hand control
        // to the player.
        if (m_lady.FallenCup > 0)
        {
            this.cupControls[m_lady.FallenCup].PlayFallen();
        }
        else
        {
            UIManager.Instance.HideMask();
            if (GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_LADY_GAME))
            {
                // In the guide step the mask is shown again for 0.2 s, so input stays blocked
                // until the trigger is attached.
                UIManager.Instance.ShowMask();
                DelayTime(0.2f, delegate(float t)
                {
                    UIManager.Instance.HideMask();
                    NewguideAddTriggle();
                }, true);
            }
            else
            {
                gameCenter.ShowLadyTalk(Language.Trans("##" + CommonConfig.GetConfig(CommonCfgType.LADY_GAME_START_TALK).GetRandomData()));
            }
        }
	}

    /// <summary>
    /// 添加新手引导点击触发器
    /// </summary>
    public GuideTrigger NewguideAddTriggle()
    {
        // Returns the trigger already on the winning cup if there is one, so repeated calls do not
        // attach a second.
        GuideTrigger trigger = GuideTrigger.Get(cupControls[m_lady.BingoCup].gameObject);
        if (trigger != null) {
            return trigger;
        }
        trigger = GuideTrigger.Attach(cupControls[m_lady.BingoCup].gameObject);
        trigger.GuideID = GuideEnum.STEP_LADY_GAME;
        trigger.Priority = GuidePriority.LEVEL_3;
        return trigger;
    }

    /// <summary>
    /// 处理网络回调
    /// </summary>
    /// <param name="requester"></param>
    /// <param name="response"></param>
    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        RqtStartGameWithLady req;
        if ((req = requester as RqtStartGameWithLady) != null)
        {
            if (req.Code == 0)
            {
                // Hard mode sets Result_random to a random 1 to 3 (Range's int upper bound is
                // exclusive) and Result_real to 4. Normal mode sets Result_random to 4 and
                // Result_real to the winning cup; for example, BingoCup 3 gives 4 and 3.
                if (m_lady.IsHardMode())
                {
                    playingAnima.SetInteger("Result_random", UnityEngine.Random.Range(1, 4));
                    playingAnima.SetInteger("Result_real", 4);
                }
                else
                {
                    playingAnima.SetInteger("Result_random", 4);
                    playingAnima.SetInteger("Result_real", m_lady.BingoCup);
                }
            }
            else
            {
                // A failed start hides the mask, since no animation follows it.
                UIManager.Instance.HideMask();
            }
        }
        else
        {
            RqtPlayerGameWithLady snr;
            if ((snr = requester as RqtPlayerGameWithLady) != null)
            {
                if (snr.Code == 0)
                {
                    // Census event 36 is sent for every successful play.
                    Player.Instance.GuideCensusManager.SendCensus(36);
                    //播放胜利获得奖励的钻石动画
                    if (snr.IsRight)
                    {
                        diamond.gameObject.SetActive(true);
                        RelativeRectEx.RelativeRect(this.diamond.transform, this.cupControls[snr.CupIndex].transform, new Vector3(0.5f, 0.5f), new Vector3(0.2f, 0));
                    }
                    // This clip's completion drives the talk line and the game-over sequence in
                    // CupAnimaCompleteEvent.
                    this.cupControls[snr.CupIndex].PlayResult();
                }
                else
                {
                    UIManager.Instance.HideMask();
                }
            }
        }
    }
}
