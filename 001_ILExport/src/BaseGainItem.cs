/*
 * Displays one buff row with an icon, name, description, a countdown and an active effect.
 * CreateBuff instantiates the prefab, parents it and assigns Buff, whose setter redraws the whole
 * row. Afterwards, ServerTime commands refresh only the countdown, while BaseGain_RefreshBuffTime
 * redraws everything.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

public class BaseGainItem : CmdComponent
{
    [SerializeField]
    private Image buffIcon = null;
    [SerializeField]
    private Text nameTxt = null;
    [SerializeField]
    private Text DesTxt = null;
    [SerializeField]
    private Text timeTxt = null;
    [SerializeField]
    private Button itemBtn = null;
    [SerializeField]
    private GameObject effecfObj = null;

    private BaseGain _baseGain;
    public BaseGain Buff
    {
        set
        {
            this._baseGain = value;
            UpdateDisplayBuff();
        }
        get
        {
            return _baseGain;
        }
    }

    void Start()
    {
        this.RegistCmd("ServerTime");
        this.RegistCmd("BaseGain_RefreshBuffTime");
    }

    void Onclick_CrazeBuffBtn()
    {
        Debug.LogFormat("点击弹出 狂热buff 的介绍");
        UIManager.Instance.ShowWindow(WINDOW_DEF.BuffDescWindow);
    }

    void UpdateDisplayBuff()
    {
        buffIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(Buff.Icon);
        buffIcon.SetNativeSize();
        nameTxt.text = Buff.Name;
        DesTxt.text = Buff.Des;

        // Only a buff whose Sid is 60 gets the clickable button that opens the buff description
        // window.
        var isLuckyBuff = Buff.Sid == 60;

        itemBtn.gameObject.SetActive(isLuckyBuff);
        if (isLuckyBuff)
        {
            // Removing before adding keeps a single listener, even though this method runs again
            // on every refresh command.
            itemBtn.onClick.RemoveListener(Onclick_CrazeBuffBtn);
            itemBtn.onClick.AddListener(Onclick_CrazeBuffBtn);
        }

        UpdateBuffTime();
    }

    void UpdateBuffTime()
    {
        // Guards against a command reaching an item whose Buff was never assigned.
        if (Buff != null)
        {
            int remainingtime = Buff.GetRemainingtime();
            var isInUse = remainingtime > 0;
            // When the time has run out, the text keeps its last value and is simply disabled
            // below.
            if (isInUse)
            {
                this.timeTxt.text = Number2StringUtils.Number2Time_Ex(remainingtime);
            }

            // The countdown is hidden while CheckLegionPostSingleBySid reports true for this Sid,
            // even if time remains. The effect object still follows isInUse alone.
            var isInFreeze = Player.Instance.BaseGainMgr.CheckLegionPostSingleBySid(Buff.Sid);
            this.timeTxt.enabled = isInUse && !isInFreeze;
            this.effecfObj.SetActive(isInUse);
        }
    }

    public static BaseGainItem CreateBuff(Transform parentTf, BaseGain buff)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/BaseGain/BaseGainItem.prefab", null, false);
        BaseGainItem item = go.GetComponent<BaseGainItem>();
        // Passing false keeps the prefab's local layout instead of preserving its world position
        // under the new parent.
        item.transform.SetParent(parentTf, false);
        item.Buff = buff;
        return item;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "BaseGain_RefreshBuffTime")
        {
            UpdateDisplayBuff();
        }
        else if (cmd == "ServerTime")
        {
            UpdateBuffTime();
        }
    }
}
