/*
 * Lets the player choose which costume a lady wears and send that choice to the server. Show
 * stores the lady and builds one radio button per costume, and the button group reports each pick
 * to ButtonGroupHandler, which keeps it in selectIndex. ConfirmButtonClick sends the pick and
 * closes the panel. While a change cooldown remains, a coin button takes the place of the confirm
 * button, and the panel registers for "ServerTime" so HandlerCmd can update the countdown. It
 * unregisters when the countdown reaches zero, when the panel is cancelled, or when a paid reset
 * succeeds, and a successful reset goes on to confirm the pending pick.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
/// <summary>
/// 美女换装界面
/// </summary>
public class LadyExchangeClothesPanel : NetWorkCmdComponent
{
    [SerializeField]
    protected RadioButton clothesItemMode = null;
    [SerializeField]
    protected UIScrollRect scrollView = null;
    [SerializeField]
    protected Buttongroup buttonGroup = null;
    [SerializeField]
    protected UIText remainingText = null;
    [SerializeField]
    protected UIButton confirmButton = null;
    [SerializeField]
    protected UIButton coinConfirmButton = null;
    [SerializeField]
    protected UIButton cancelButton = null;

    /// <summary>
    /// Set by Show; the display code, click handlers and command handlers all read it, so Show must
    /// run before any of them.
    /// </summary>
    private Lady lady;
    /// <summary>
    /// Index of the costume last picked, copied from the button's Index in ButtonGroupHandler and
    /// sent as a byte on confirm.
    /// </summary>
    private int selectIndex = 0;

    private void Start()
    {
        this.RegistCmd("PlayerLogin");
        buttonGroup.listener = new System.Action<RadioButton>(ButtonGroupHandler);
    }

    public void Show(Lady lady)
    {
        this.lady = lady;
        this.gameObject.SetActive(true);
        UpdateDisplay();
    }

    public void UpdateDisplay()
    {
        // Old items and group entries are removed first, so calling this again rebuilds the list
        // instead of adding to it.
        UIUtils.ClearAll(scrollView.content);
        buttonGroup.Clear();
        int count = lady.GetClothesCount();
        for (int i = 0; i < count; i++)
        {
            // Each button is a clone of the clothesItemMode template and is activated explicitly
            // below.
            RadioButton btn = GameObject.Instantiate(clothesItemMode, scrollView.content, false) as RadioButton;
            btn.transform.Find("Pic").GetComponent<UIImage>().sprite = ResourceManager.Instance.GetAsset<Sprite>(lady.GetMode(i).pic);
            btn.gameObject.SetActive(true);
            // Index ties the button to costume slot i; ButtonGroupHandler reads it back as the
            // selection.
            btn.Index = i;
            buttonGroup.AddButton(btn);
            // Locked costumes still join the group so that button positions match slot numbers,
            // but they are disabled and grayed.
            if (!lady.EnableClothes(i))
            {
                btn.GetComponent<UIButton>().enabled = false;
                btn.GetComponent<UIButton>().SetGray(true, true);
            }
        }
        // A positive remaining cooldown switches to the paid path: the coin button shows the reset
        // cost and the text shows the time left.
        if (lady.GetRemainingCD() > 0)
        {
            coinConfirmButton.gameObject.SetActive(true);
            confirmButton.gameObject.SetActive(false);
            coinConfirmButton.Text = lady.GetClothesCDCost().ToString();
            remainingText.text = Language.Trans("##1671", Number2StringUtils.Number2Time(lady.GetRemainingCD()));
            // Registering here lets HandlerCmd refresh the countdown on each "ServerTime" command
            // until it runs out.
            this.RegistCmd("ServerTime");
        }
        else
        {
            coinConfirmButton.gameObject.SetActive(false);
            confirmButton.gameObject.SetActive(true);
            remainingText.text = "";
        }
        if (GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_LADY_CLOTHES))
        {
            // The guide marker goes on the second button, which assumes the lady has at least two
            // costumes.
            GuideTrigger step = GuideTrigger.Attach(buttonGroup.buttons[1].gameObject);
            step.GuideID = GuideEnum.STEP_LADY_CLOTHES;
            step.Priority = GuidePriority.LEVEL_1;
        }
        //设置当前穿戴索引
        buttonGroup.SetSelectBtn(lady.ClothesIndex);
    }

    private void ButtonGroupHandler(RadioButton btn)
    {
        if (btn != null)
        {
            selectIndex = btn.Index;
            if (GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_LADY_CLOTHES))
            {
                var trigger = GuideTrigger.Get(btn.gameObject);
                if (trigger != null)
                    trigger.Continue();
            }
            Player.Instance.GuideCensusManager.SendCensus(39);
        }
    }

    public void CancelButtonClick()
    {
        this.gameObject.SetActive(false);
        this.UnRegistCmd("ServerTime");
    }

    public void ConfirmButtonClick()
    {
        // Choosing the costume already worn sends nothing and leaves the panel open.
        if (lady.ClothesIndex == selectIndex)
        { return; }
        // The lady's worn index is updated locally before the request is sent.
        lady.ClothesIndex = (byte)selectIndex;
        new RqtChangeLadyClothes(lady.Sid, (byte)selectIndex).Exec();
        Player.Instance.GuideCensusManager.SendCensus(40);
        this.CancelButtonClick();
    }

    public void CoinConfirmButtonClick()
    {
        // The reset request is sent only when CheckCoin accepts the cost; otherwise nothing
        // happens here.
        if (PrompTools.CheckCoin(lady.GetClothesCDCost()))
        {
            new RqtResetLadyClothesCD(lady.Sid).Exec();
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == "ServerTime")
        {
            // The cooldown is read again on every tick; at zero the panel goes back to the free
            // confirm button and stops listening.
            int remain = lady.GetRemainingCD();
            if (remain <= 0)
            {
                coinConfirmButton.gameObject.SetActive(false);
                confirmButton.gameObject.SetActive(true);
                remainingText.text = "";
                this.UnRegistCmd("ServerTime");
            }
            else
            {
                coinConfirmButton.Text = lady.GetClothesCDCost().ToString();
                remainingText.text = Language.Trans("##1671", Number2StringUtils.Number2Time(remain));
            }
        }
        else if (cmd == "PlayerLogin")
        {
            // The panel is rebuilt only while it is open, using the lady fetched again by Sid from
            // LadyMgr, which replaces the old reference.
            if (transform.gameObject.activeSelf)
            {
                Show(Player.Instance.LadyMgr.GetLady(lady.Sid));
            }
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        // A code of 0 is treated as success, and only then is the paid path closed.
        if (requester is RqtResetLadyClothesCD && requester.Code == 0)
        {
            this.coinConfirmButton.gameObject.SetActive(false);
            this.confirmButton.gameObject.SetActive(true);
            this.remainingText.text = "";
            this.UnRegistCmd("ServerTime");

            // After the reset, the pending pick is applied, which also closes the panel unless the
            // pick equals the current costume.
            this.ConfirmButtonClick();
        }
    }
}
