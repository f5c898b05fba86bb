/*
 * Displays one military reward with its name, icon, background, description and countdown. Create
 * instantiates the prefab, parents it and assigns Reward, which draws the item and registers for
 * the ServerTime command. Each ServerTime command then recomputes the remaining time. The button
 * sends an open request for this reward.
 */
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.

using UnityEngine;
using UnityEngine.UI;
using Core;

public class MilitaryAwardtItem : CmdComponent
{
    [SerializeField]
    private Text nameTxt = null;

    [SerializeField]
    private UIImage icon = null;

    [SerializeField]
    private UIImage background = null;

    [SerializeField]
    private Text timeTxt = null;

    [SerializeField]
    private Text desTxt = null;

    [SerializeField]
    private Button gainOrClearBtn = null;

    private LegionMilitaryReward _reward;

    public LegionMilitaryReward Reward
    {
        set
        {
            _reward = value;
            UpdateUI();
        }
        get
        {
            return _reward;
        }
    }

    public void UpdateUI()
    {
        nameTxt.text = Reward.Name;

        icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(Reward.Icon);
        background.sprite = ResourceManager.Instance.GetAsset<Sprite>(Reward.Background);
        desTxt.text = Reward.Des;

        // Subscribes to ServerTime so HandlerCmd can keep the countdown current.
        this.RegistCmd("ServerTime");

        int time = Reward.GetRemainingtime();
        bool b = time > 0;
        if (b)
        {
            timeTxt.text = Number2StringUtils.Number2Time(time);
        }
        // A remaining time of zero or less hides the countdown and keeps whatever text it last
        // held; for example, 0 disables it.
        timeTxt.enabled = b;

        gainOrClearBtn.onClick.AddListener(Onclick_Open);
        gainOrClearBtn.GetComponentInChildren<Text>().text = Language.Trans("##14186");
    }

    /// <summary>
    /// 开启
    /// </summary>
    private void Onclick_Open()
    {
        new RqtOpenMilitaryReward(Reward).Exec();
    }

    public static MilitaryAwardtItem Create(Transform transform, LegionMilitaryReward reward)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Legion/MilitaryAwardtItem.prefab", null, false);
        MilitaryAwardtItem item = go.GetComponent<MilitaryAwardtItem>();
        // Passing false keeps the prefab's local layout under the parent; the Reward assignment
        // then draws the item.
        item.transform.SetParent(transform, false);
        item.Reward = reward;
        return item;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        int time = 0;

        if (cmd == "ServerTime")
        {
            // Follows the same rule as UpdateUI: a positive time is formatted and shown, and
            // otherwise the text is hidden.
            time = Reward.GetRemainingtime();
            bool b = time > 0;
            if (b)
            {
                timeTxt.text = Number2StringUtils.Number2Time(time);
            }
            timeTxt.enabled = b;
        }
    }

}
