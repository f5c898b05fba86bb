/*
 * Drives the gambling roulette screen: it reacts to registered commands, fills prize items and
 * coin counts from GamblingManager, and spins the wheel and ball with DOTween. A StartTurn command
 * raises the mask, locks the roulette model and sends a draw request. The Get_RouletteSID reply
 * supplies the prize SID and award, and StartRouletteInfo tweens rouletteAngle and ballAngle,
 * which Update copies onto the transforms while StartTurn is set; End then shows the award and
 * reopens input. Get_SpecialBox spins toward the mystery poker window instead, and ServerTime
 * commands count down to the next free coin.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Core;
using DG.Tweening;


	public class GamblingWindow : UIWindow
    {
        [SerializeField] protected Transform roulette_Parent = null;
        [SerializeField] private Transform roulette_Model = null;
        [SerializeField] private Transform ball_Object = null;
        [SerializeField] protected Text gamblingCion = null;
        [SerializeField] protected Text informText = null;
        [SerializeField] protected List<RouletteItem> itemList = null;
        [SerializeField] protected Button startBtn = null;
        [SerializeField] protected Text consumeText = null;
        [SerializeField] protected Image consumeImg = null;
        [SerializeField] protected RouletteModelItem rouletteModel = null;

        [SerializeField] protected UIImage gamblingLady = null;

        [Header("快捷购买层")]
        [SerializeField] protected GameObject quickBuyBetMask = null;

        [SerializeField] protected UIText nextFreeTime = null;

        [SerializeField] protected Button quickBetBtn = null;

        //轮盘转动的层
        [SerializeField] protected Image mask = null;
        /// <summary>
        /// While true, Update writes the tweened angles to the wheel and ball. End clears it, and
        /// so does the StartTurn handler when coins are short.
        /// </summary>
        private bool StartTurn = false;

        /// <summary>
        /// One entry is picked at random per spin and added to the base turn of both wheel and
        /// ball, so the stopping point varies from spin to spin.
        /// </summary>
        private int[] AngleRangeArray = { 300, 600, 900, 1200, 1500, 1800, 2100, 2300, 2600 };

        /// <summary>
        /// Written by DOTween setters during a spin and read by Update. Each spin starts them from
        /// the transforms' current local angles.
        /// </summary>
        private Vector3 rouletteAngle;
        private Vector3 ballAngle;
        private GamblingInfo data;
        private byte SID;
        private AwardData awardData;

        /// <summary>
        /// Countdown for the free coin, seeded in Start and lowered by one on each ServerTime
        /// command.
        /// </summary>
        private int nextFreeTimer;
        protected override void Awake()
        {
            base.Awake();
            // The eight commands registered here are exactly the ones HandlerCmd branches on.
            this.RegistCmd(CMDDef.SuccessfulDraw, false);
            this.RegistCmd(CMDDef.Get_GamblingInfo, false);
            this.RegistCmd(CMDDef.Get_RouletteSID, false);
            this.RegistCmd(CMDDef.Player_SourceChanged, false);
            this.RegistCmd(CMDDef.Get_SpecialBox, false);
            this.RegistCmd(CMDDef.StartTurn, false);
            this.RegistCmd(CMDDef.PlayerLogin, false);
            this.RegistCmd(CMDDef.ServerTime, false);

            backButton.onClick.AddListener(Close);
            quickBetBtn.onClick.AddListener(OnClickBet);
        }

        protected override void Start()
        {
            
            base.Start();
            UpdateLadySize();
          
            // Time2Zero is truncated to an int to seed the countdown.
            nextFreeTimer = (int)ServerDateSync.Instance.Time2Zero;
            // When the manager reports no stored data the display fills now. Otherwise the
            // Get_GamblingInfo handler is the one that calls InitInfo.
            if (!GamblingManager.Instance.IsStoreData())
                InitInfo();
        }

        protected void UpdateLadySize()
        {
            Rect rect = (transform as RectTransform).rect;
            // The lady is scaled by the larger of the width and height ratios to a 720x1280
            // reference, so she covers the screen both ways. A 1440x1280 rect gives ratios 2 and
            // 1, so the scale is 2.
            float scaleWidth = rect.width / 720;
            float scaleHeight = rect.height / 1280;
            if(scaleWidth>scaleHeight)
            {
                gamblingLady.transform.localScale =new Vector3(scaleWidth,scaleWidth,1);
            }
            else
            {
                gamblingLady.transform.localScale = new Vector3(scaleHeight, scaleHeight, 1);
            }
        }
        void Update()
        {
            if (StartTurn)
            {
                roulette_Model.localEulerAngles = rouletteAngle;
                ball_Object.localEulerAngles = ballAngle;
            }
            // Runs every frame, spinning or not. Each item gets the negated wheel yaw, turning it
            // against the wheel's rotation.
            foreach (RouletteItem item in itemList)
            {
                item.SetTransformAngle(-roulette_Model.localEulerAngles.y);
            }
        }

        /// <summary>
        /// 单次抽取点击拉杆方式进行抽取，显示赌币层
        /// </summary>
        public void OnClickBet()
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.QuickBuyBetWindow, this);
            // The roulette model stays disabled while the quick-buy window is open.
            SetRouletteModelEnabled(false);
        }

        //赌币变幸运币等于免费次数，显示下一次时间，60秒更新一次,免费次数为0后为货币更新
        void UpdateNextTime()
        {
            nextFreeTimer--;
            nextFreeTime.text = Language.Trans("##10715", Number2StringUtils.Number2Time_Ex( nextFreeTimer));
            // The mask hides and the free coin updates only when all of these hold: the countdown
            // has run out, coins are below one spin's cost, the mode is luck draw, and the free
            // coin applies. Unregistering ServerTime then stops further countdown ticks.
            if(nextFreeTimer<=0&&GamblingManager.Instance.GetGamblingCion()< GamblingManager.Instance.GetGamblingInfo().SignleCion && GamblingManager.Instance.GetGamblingType()==GamblingType.IN_LUCKDRAW&&GamblingManager.Instance.IsFreeLuckDrawCoin())
            {
                quickBuyBetMask.gameObject.SetActive(false);
                GamblingManager.Instance.UpdateFreeLuckDrawCoin();
                this.UnRegistCmd(CMDDef.ServerTime);
            }
        }
        //界面低部信息显示
        void InitInfo()
        {
            // In luck-draw mode with the free coin and too few coins for one spin, the quick-buy
            // mask and countdown show and the roulette model is disabled.
            if(GamblingManager.Instance.GetGamblingType() == GamblingType.IN_LUCKDRAW&&GamblingManager.Instance.IsFreeLuckDrawCoin())
            {
                if (GamblingManager.Instance.GetGamblingCion() < GamblingManager.Instance.GetGamblingInfo().SignleCion)
                {
                    quickBuyBetMask.gameObject.SetActive(true);
                    nextFreeTime.text = Language.Trans("##10715",Number2StringUtils.Number2Time_Ex(nextFreeTimer));
                    SetRouletteModelEnabled(false);
                }
            }

            // Everything below fills the roulette view and runs only in roulette mode.
            if (GamblingManager.Instance.GetGamblingType()!=GamblingType.IN_ROULETTE)
            {
                return;
            }
            data = GamblingManager.Instance.GetGamblingInfo();
            // With a box available, the cost label shows localized text and the coin image hides.
            // Otherwise the label shows the single-spin coin cost.
            if (data.CasionBox > 0)
            {
                consumeText.text = Language.Trans("##10683");
                consumeImg.gameObject.SetActive(false);
            }
            
            else
                consumeText.text = GamblingManager.Instance.GetGamblingInfo().SignleCion.ToString();
            
            gamblingCion.text = GamblingManager.Instance.GetGamblingCion().ToString();
            List<GamblingPrizeData> goodsList = data.Data;
            // Items are filled by index, so data.Data needs at least as many entries as itemList.
            // Entries with a null Prop leave their item unchanged.
            for (int i = 0; i < itemList.Count; i++)
            {
                if(goodsList[i].Prop!=null)
                {
                    itemList[i].SetData(goodsList[i]);
                }
            }
        }

        void End()
        {
            // Runs when the ball tween finishes. Input is reopened and the award shown before
            // choosing between the quick-buy mask and re-enabling the roulette model.
            mask.gameObject.SetActive(false);
            ShowAward.Show(awardData);
            startBtn.GetComponent<Image>().raycastTarget = true;
            if (GamblingManager.Instance.IsFreeLuckDrawCoin())
            {
                consumeText.text = GamblingManager.Instance.GetGamblingInfo().SignleCion.ToString();
                consumeImg.gameObject.SetActive(true);
            }
            StartTurn = false;
            // Uses the same condition as InitInfo: luck draw, free coin and too few coins bring
            // back the quick-buy mask. Any other case re-enables the roulette model.
            if (GamblingManager.Instance.GetGamblingCion() < GamblingManager.Instance.GetGamblingInfo().SignleCion&&GamblingManager.Instance.GetGamblingType() == GamblingType.IN_LUCKDRAW && GamblingManager.Instance.IsFreeLuckDrawCoin())
            {
                quickBuyBetMask.gameObject.SetActive(true);
                nextFreeTime.text = Language.Trans("##10715",Number2StringUtils.Number2Time_Ex( nextFreeTimer));
            }
            else
                rouletteModel.SetRoulette(true);
        }
        public void SetRouletteModelEnabled(bool value)
        {
            rouletteModel.SetRoulette(value);
        }
        public void ClearRoulettepressDownTime()
        {
            rouletteModel.ClearPressDownTime();
        }
        public override void HandlerCmd(string cmd, params object[] args)
        {

            // The base handler runs only while the spin mask is hidden. The window's own branches
            // below run either way.
            if (!mask.gameObject.activeSelf)
            {
                base.HandlerCmd(cmd, args);
            }
            if (cmd.Equals(CMDDef.Get_GamblingInfo))
            {
                InitInfo();
            }
            else if (cmd.Equals(CMDDef.Get_RouletteSID))
            {
                // args[0] must be a boxed byte for this unboxing cast to succeed, and args[1]
                // becomes null if it is not an AwardData. The award is kept for End.
                SID = (byte)args[0];
                awardData = args[1] as AwardData;
                StartRouletteInfo(SID);
            }
            else if(cmd.Equals(CMDDef.Player_SourceChanged))
            {
                ChangeGamblingCurrencyCoin();
                // Having enough coins for one spin, or the free coin, hides the quick-buy mask,
                // and the roulette model is set disabled as well.
                if (GamblingManager.Instance.GetGamblingCion() >= GamblingManager.Instance.GetGamblingInfo().SignleCion ||GamblingManager.Instance.IsFreeLuckDrawCoin()==true)
                {
                    quickBuyBetMask.gameObject.SetActive(false);
                    SetRouletteModelEnabled(false);
                }
            }
            else if(cmd.Equals(CMDDef.Get_SpecialBox))
            {
                StartRouletteByMysteryBox();
            }
            else if(cmd.Equals(CMDDef.SuccessfulDraw))
            {
                if(GamblingManager.Instance.IsFreeLuckDrawCoin())
                {
                    consumeText.text = GamblingManager.Instance.GetGamblingInfo().SignleCion.ToString();
                    consumeImg.gameObject.SetActive(true);
                }
            }
            else if(cmd.Equals(CMDDef.PlayerLogin))
            {
                // After login the stored draw data is cleared before the gambling info is
                // requested again.
                GamblingManager.Instance.ClearGamblingDrawData();
                new RqtGetGamblingInfo(true).Exec();
            }
            else if(cmd.Equals(CMDDef.ServerTime))
            {
                UpdateNextTime();
            }
            else if (cmd.Equals(CMDDef.StartTurn))
            {
                // Raises the mask and locks the roulette model before any draw request. The box
                // path passes true as the first request argument. Without a box or enough coins,
                // the quick-buy window opens and StartTurn is reset instead.
                StartTurn = true;
                mask.gameObject.SetActive(true);
                rouletteModel.SetRoulette(false);
                if (data.CasionBox>0)
                {
                    new RqtGamblingRouletteDraw(true, false).Exec();
                }
                else
                {
                    if(data.GamblingCion>=data.SignleCion)
                        new RqtGamblingRouletteDraw(false,false).Exec();
                    else
                    {
                        UIManager.Instance.ShowWindow(WINDOW_DEF.QuickBuyBetWindow, this);
                        StartTurn = false;
                    }
                }
            }

        }
        //神秘商店直接改变赌币
        void ChangeGamblingCurrencyCoin()
        {
            gamblingCion.text = GamblingManager.Instance.GetGamblingCion().ToString();
        }
        void StartRouletteByMysteryBox()
        {
            //选择一个跳进的范围
            int temp= AngleRangeArray[Random.Range(0, 9)];
            ushort[] tempArray = { 0, 90, 180, 270 };
            int rand = tempArray[Random.Range(0,4)];
            rouletteAngle = roulette_Model.localEulerAngles;
            ballAngle = ball_Object.localEulerAngles;
            Vector3 targetAngle = new Vector3(rouletteAngle.x, rouletteAngle.y + 3600 + temp, rouletteAngle.z);
            Vector3 ballTargetAngle = new Vector3(ballAngle.x, ballAngle.y + 4320 + temp+rand, ballAngle.z);
            // Both tweens run from the current angles to absolute targets. With temp 900 the wheel
            // ends at y 4500 after 5 s, and with offset 90 the ball ends at 5310 after 6.5 s. The
            // ball's completion then opens the poker window rather than calling End.
            DOTween.To(() => rouletteAngle, x => rouletteAngle = x, new Vector3(0, 3600 + temp, 0), 5f).SetEase(Ease.InOutCirc);

            DOTween.To(() => ballAngle, x => ballAngle = x, new Vector3(0, 4320 + temp + rand, 0), 6.5f).SetEase(Ease.InOutCirc).OnComplete(() =>
            {
                GoToMysteryPokerWindow();
            });

        }

        void StartRouletteInfo(byte sid)
        {
            //选择一个跳进的范围
            int temp = AngleRangeArray[Random.Range(0, 9)];
            foreach (RouletteItem item in itemList)
            {
                // Only items whose SID matches start tweens. With no match nothing is tweened and
                // End is not reached; with several matches each one starts its own pair.
                if (item.GetSID() == sid)
                {
                    rouletteAngle = roulette_Model.localEulerAngles;
                    ballAngle = ball_Object.localEulerAngles;
                    Vector3 targetAngle = new Vector3(rouletteAngle.x, rouletteAngle.y + 3600 + temp, rouletteAngle.z);
                    Vector3 ballTargetAngle = new Vector3(ballAngle.x, 4320 + temp + item.GetAngle(), ballAngle.z);
                    DOTween.To(() => rouletteAngle, x => rouletteAngle = x, new Vector3(0, 3600+temp, 0), 5f).SetEase(Ease.InOutCirc);

                    // The ball stops at 4320 + temp + the item's angle, so temp 300 and an angle
                    // of 45 give 4665. It takes 7 s against the wheel's 5 s, and its completion
                    // calls End.
                    DOTween.To(()=> ballAngle, x=>ballAngle = x, new Vector3(0, 4320 + temp + item.GetAngle(), 0), 7f).SetEase(Ease.InOutCirc).OnComplete(()=> {
                        End();
                    });
                }
            }
        }
        void GoToMysteryPokerWindow()
        {
            // The state switches to IN_PREVIEW before this window closes and the poker window
            // opens.
            GamblingManager.Instance.ChangeGamblingState(GamblingType.IN_PREVIEW);
            UIManager.Instance.CloseWindow(WINDOW_DEF.GamblingWindow);
            UIManager.Instance.ShowWindow(WINDOW_DEF.MysteryPokerWindow);
        }
        
        protected override void OnEnterCompleted()
        {
            base.OnEnterCompleted();
            AudioManager.Instance.PlaySound("Audio/Buildings/BuildingGambling_Enter.wav");
        }
        public override void RealyClose()
        {
            base.RealyClose();
            // After the base close runs, the main scene is told that the building window was left.
            CMDCenter.DispatchCmd(CMDDef.MainScene_BackFromBuildingWindow, this);
        }
    }
