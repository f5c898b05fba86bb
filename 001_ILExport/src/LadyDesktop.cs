/*
 * Shows one lady's avatar model on a desktop view rendered through a separate camera prefab. Start
 * instantiates that prefab, shows its camera's render target in the RawImage and uses its
 * "Desktop" child as the parent for avatar models. From then on, setting Lady refreshes the
 * display: it toggles the lock curtain by command, loads or reuses the avatar prefab in
 * ExchangeClothes, then poses the avatar in UpdateLady. Pointer handlers let an unlocked avatar be
 * rotated by dragging or tapped for an action. Command and network handlers react to clothing
 * changes, games and unlocks, and OnDestroy marks the object so that late prefab loads are
 * discarded.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using UnityEngine.EventSystems;

/// <summary>
/// 女公爵 桌面
/// </summary>
public class LadyDesktop : NetWorkCmdComponent,IInitializePotentialDragHandler,IEndDragHandler,IDragHandler,IPointerClickHandler
{
    /// <summary>
    /// Parent for avatar instances, taken from the camera prefab's "Desktop" child; null until
    /// Start runs.
    /// </summary>
    private Transform Tshow = null;
    private LadyModeControl m_ladyAvator = null;
    private Lady lady;
    /// <summary>
    /// Becomes true only once the pointer has moved 20 units from startPos; while true, drags
    /// rotate the avatar and clicks are ignored.
    /// </summary>
    private bool dragging = false;
    /// <summary>
    /// Bitmask with one bit per lady Sid, used so the shy action plays only the first time each
    /// unlocked lady is shown.
    /// </summary>
    private int visitStatus = 0;
    /// <summary>
    /// Set in Start so the Lady setter refreshes only after the camera prefab and Tshow exist.
    /// </summary>
    private bool isInit = false;
    /// <summary>
    /// Path of the avatar prefab that is loading or loaded; the load callback compares against it
    /// to drop stale results.
    /// </summary>
    private string avtorPath = "";
    /// <summary>
    /// Set in OnDestroy so that a load finishing afterwards unloads its asset instead of
    /// instantiating it.
    /// </summary>
    private bool isDestory = false;

    private Vector2 startPos;

    public LadyModeControl LadyAvator
    {
        get { return m_ladyAvator; }
    }

    public Lady Lady
    {
        get { return lady; }
        // Before Start this only stores the value; Start's own UpdateDisplay then shows it.
        set{
            lady = value;
            if (isInit)
            {
                UpdateDisplay();
            }
        }
    }



    private void Start()
    {
        isInit = true;
        ExtensionICmdReceiver.RegistCmd(this, "Lady_On_Exchange");
        ExtensionICmdReceiver.RegistCmd(this, "Lady_Complete_Exchange");


        RawImage rimg = transform.Find("RawImage").GetComponent<RawImage>();
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Lady/LadyCamera.prefab");

        Tshow = go.transform.Find("Desktop").transform;
        // The RawImage displays whatever the prefab's camera renders into its target texture.
        transform.Find("RawImage").GetComponent<RawImage>().texture = go.transform.Find("Camera").GetComponent<Camera>().targetTexture;

        UpdateDisplay();
    }

    /// <summary>
    /// ExchangeClothes runs before UpdateLady so an existing avatar gets its new mode before being
    /// posed; while a prefab is still loading, UpdateLady returns early and the load callback calls
    /// it again.
    /// </summary>
    public void UpdateDisplay()
    {
        if (lady.Unlock)
        {
            CMDCenter.DispatchAsynCmd("Lady_Enable_LockCurtain", 0, false);
        }
        else
        {
            CMDCenter.DispatchAsynCmd("Lady_Enable_LockCurtain", 0, true, lady);
        }

        ExchangeClothes();
        UpdateLady();
    }

    private void UpdateLady()
    {
        if (m_ladyAvator == null)
        {
            return;
        }
        if (lady.Unlock)
        {
            // Example: for Sid 3 the bit is 8; the first time, visitStatus & 8 is 0, so the bit is
            // set and the shy action is queued, and later shows skip it.
            if ((visitStatus & (1 << lady.Sid)) == 0)
            {
                visitStatus |= (1 << lady.Sid);
                DelayTime(0.1f,(t)=> {
                    // The avatar can be destroyed or replaced during the 0.1 second delay, so it
                    // is checked again here.
                    if (m_ladyAvator != null)
                    {

                        m_ladyAvator.PlayeAction(LadyModeControl.ACTION_SHY);
                    }
                });


            }
            // Unlocked avatars are turned 180 degrees around Y; locked ones are reset to 0 and the
            // curtain is enabled again.
            m_ladyAvator.transform.localEulerAngles = new Vector3(0, 180, 0);
            return;
        }
        CMDCenter.DispatchAsynCmd("Lady_Enable_LockCurtain", 0, true, lady);
        m_ladyAvator.transform.localEulerAngles = new Vector3(0, 0, 0);

    }

    /// <summary>
    /// Handles three cases: no avatar yet (start an async load), a different lady (destroy the
    /// avatar and reload), or the same lady (only update Mode).
    /// </summary>
    private void ExchangeClothes()
    {
        LadyMode modeData = lady.GetMode();
        if (m_ladyAvator == null)
        {
            // The same path is already loading or loaded, so no duplicate load is started.
            if (avtorPath == modeData.t_perfabPath)
            {
                return;
            }

            avtorPath = modeData.t_perfabPath;

            // The path is captured locally so the callback can tell whether avatarPath moved on to
            // another prefab while loading.
            string path = modeData.t_perfabPath;
            ResourceManager.Instance.Load<GameObject>(modeData.t_perfabPath, (obj) =>
            {
                //替换界面可能已经销毁，也可能变化了
                if (isDestory || avtorPath != path)
                {
                    ResourceManager.Instance.UnloadFile(path);
                    return;
                }

                GameObject aviatorObj = GameObject.Instantiate(obj, Tshow, false);
                m_ladyAvator = aviatorObj.GetComponent<LadyModeControl>();
                m_ladyAvator.Mode = modeData;

                UpdateLady();
            });
         
            return;
        }

        // The recursive call runs with m_ladyAvator null and avtorPath cleared, so it always takes
        // the load branch.
        if (m_ladyAvator.Mode.lady != modeData.lady)
        {
           Destroy(m_ladyAvator.gameObject);


            m_ladyAvator = null;
            avtorPath = "";
            ExchangeClothes();
        }
        else
        {
            m_ladyAvator.Mode = modeData;
        }
    }

    private void LadyLoadComplete(GameObject obj)
    {

    }

    /// <summary>
    /// While dragging, the Y rotation drops by the horizontal delta of each event; for example,
    /// delta.x of 5 turns 180 into 175.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
       if(!lady.Unlock)
        {
            return;
        }


       if(dragging)
        {
            Vector3 euler = m_ladyAvator.transform.localEulerAngles;
            euler.y -= eventData.delta.x;
            m_ladyAvator.transform.localEulerAngles = euler;
        }
       else
        {
            if((eventData.position-startPos).magnitude>= 20)
            {
                dragging = true;
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        dragging = false;

    }

    /// <summary>
    /// Each new press records where it started and clears the drag flag.
    /// </summary>
    public void OnInitializePotentialDrag(PointerEventData eventData)
    {
        startPos = eventData.position;

        dragging = false;

    }

    /// <summary>
    /// A click that ends a drag is ignored; on a locked lady it shows the unlock condition instead.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if(dragging)
        {
            return;
        }



       if(!lady.Unlock)
        {
            TipsCoontrol.Show(lady.GetConditionDesc());
            return;
        }

        m_ladyAvator.PlayeAction(LadyModeControl.ACTION_PERTY);

    }

    /// <summary>
    /// A successful clothes change dispatches Lady_Begain_Exchange and shows a mask;
    /// Lady_Complete_Exchange in HandlerCmd later hides that mask.
    /// </summary>
    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        //换装
        RqtChangeLadyClothes changeClose = requester as RqtChangeLadyClothes;
        if (changeClose != null)
        {
            if (changeClose.Code == 0)
            {

                if (GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_LADY_CLOTHES))
                {
                    GuideTriggerControl.Instance.CompleteGuide((GuideEnum)240);
                }

                CMDCenter.DispatchCmd("Lady_Begain_Exchange");
                UIManager.Instance.ShowMask(null);
            }
            return;
        }

        //女公爵游戏
        RqtPlayerGameWithLady gameWithLady = requester as RqtPlayerGameWithLady;
        if (gameWithLady != null)
        {
            if (gameWithLady.Code == 0)
            {
                if (gameWithLady.IsRight)
                {
                    m_ladyAvator.PlayeAction(LadyModeControl.ACTION_PERTY);
                }
            }
            return;
        }

        //解锁女公爵
        RqtUnlockLady unlockLady = requester as RqtUnlockLady;
        if (unlockLady != null)
        {
            if (unlockLady.Code == 0)
            {
                // Only an unlock of the lady currently shown refreshes the display.
                if (lady != null && unlockLady.LadySid == lady.Sid)
                {
                    UpdateDisplay();
                }
            }
            return;
        }




    }

    /// <summary>
    /// Lady_On_Exchange applies the lady's current mode and re-runs ExchangeClothes, which reloads
    /// the avatar if the lady differs.
    /// </summary>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == "Lady_On_Exchange")
        {
            m_ladyAvator.Mode = lady.GetMode();
            ExchangeClothes();
            return;
        }
        if (cmd == "Lady_Complete_Exchange")
        {
            m_ladyAvator.PlayeAction(LadyModeControl.ACTION_SEXY);
            UIManager.Instance.HideMask();

            // While guide step (GuideEnum)250 is incomplete, a guide is attached to the desktop
            // with a 4 second dialogue delay.
            if (!GuideTriggerControl.Instance.IsCompleteGuide((GuideEnum)250))
            {
                GuideTrigger guide = GuideTrigger.Attach(Tshow.gameObject);
                guide.GuideID = GuideEnum.STEP_QUITE_LADY;
                guide.DelayDialogue = 4f;
            }

            return;
        }
    }


    /// <summary>
    /// Tshow's parent is the camera prefab root from Start; clearing the texture, destroying the
    /// root and unloading the same path undoes Start.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        isDestory = true;


        if (Tshow != null)
        {
            transform.Find("RawImage").GetComponent<RawImage>().texture = null;
           Destroy(Tshow.transform.parent.gameObject);
            ResourceManager.Instance.UnloadFile("UPrefabs/Window/Lady/LadyCamera.prefab");
        }
    }
}
