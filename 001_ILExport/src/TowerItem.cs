/*
 * Renders one row in a tower list, either an incoming attack or a rally, and keeps its countdown
 * current. Each static Create overload loads the matching prefab, parents it with local layout
 * kept, then assigns the message through a property setter. The setter fills the texts and head
 * images and hooks the row's button to open the detail window for that message. Start subscribes
 * to the ServerTime command, and HandlerCmd then rewrites only the time text on each tick,
 * preferring the attack message when one is set.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单个警讯元素
/// </summary>
public class TowerItem : CmdComponent
{
    /// <summary>
    /// Serialized references are filled from the prefab; the null initializers only silence
    /// unassigned-field warnings.
    /// </summary>
    [SerializeField] PlayerHeadPhoto leftHead = null;
    [SerializeField] Text leftName = null;
    [SerializeField] Text peopleCount = null;
    [SerializeField] Text typeTxt = null;
    [SerializeField] PlayerHeadPhoto rightHead = null;
    [SerializeField] Text rightName = null;
    [SerializeField] Text timeTxt = null;

    void Start()
    {
        this.RegistCmd("ServerTime", false);
    }

    TowerAttackMessage _towerAtkMsg;
    public TowerAttackMessage TowerAttackMessage
    {
        set
        {
            // The field is stored before UpdateDisplay_Atk runs because that method reads
            // _towerAtkMsg directly.
            _towerAtkMsg = value;
            UpdateDisplay_Atk();
            GetComponent<Button>().onClick.AddListener(Onclick_AtkItem);
        }
        get { return _towerAtkMsg; }
    }

    void Onclick_AtkItem()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.TowerAttackWindow, TowerAttackMessage);
    }


    /// <summary>
    /// peopleCount is first set to ##14015 when ShowPlayName is true and is replaced by the soldier
    /// count when ShowAll is true, so with both flags on the count is what shows. typeTxt is set on
    /// every call, whatever the flags are.
    /// </summary>
    public void UpdateDisplay_Atk()
    {
        TowerPlayer leftPlayer = _towerAtkMsg.LeftPlayer;
        Debug.LogFormat("item is :{0}== showhero is:{1}==showsoldier is: {2}==showAll is :{3}", leftPlayer.ShowPlayName, leftPlayer.ShowHero, leftPlayer.ShowSoldier, leftPlayer.ShowAll);
        if (leftPlayer.ShowPlayName)
        {
            // With an alliance short name, the ##14309 format combines tag and name; otherwise
            // only the bare player name is shown.
            if (!string.IsNullOrEmpty(leftPlayer.AllianceShortName))
            {
                leftName.text = Language.Trans("##14309", leftPlayer.AllianceShortName, leftPlayer.PlayerName);

            }
            else
            {
                leftName.text = leftPlayer.PlayerName;
            }
            leftHead.SetData(leftPlayer.PlayerHead,leftPlayer.PlayerId);
            peopleCount.text = Language.Trans("##14015");
        }
        if (leftPlayer.ShowHero)
        {
        }
        if (leftPlayer.ShowSoldier )
        {
        }
        if (leftPlayer.ShowAll)
        {
            peopleCount.text = leftPlayer.GetAtkSoildierCount() + "";
        }
        typeTxt.text = Language.Trans("##14001");

        //右侧的处理
        var legion =_towerAtkMsg.RightPlayer.LegionMgr.Self;
        // The right side is the target. When its legion manager has a Self legion, that legion's
        // short name is combined through ##14309; otherwise only the name is shown.
        if (legion != null)
        {
            rightName.text = Language.Trans("##14309", legion.ShortName,_towerAtkMsg.RightPlayer.Name);
        }
        else
        {
            rightName.text = _towerAtkMsg.RightPlayer.Name;
        }


        rightHead.SetData(TowerAttackMessage.RightPlayer.HeadPhoto,_towerAtkMsg.RightPlayer.UserID);

        // Remaining time is formatted by Number2Time, the same call HandlerCmd repeats on every
        // ServerTime tick.
        timeTxt.text = Number2StringUtils.Number2Time(TowerAttackMessage.GetRemainingtime());
    }

    /// <summary>
    /// The message is assigned after SetParent, so the row is drawn once it already sits under
    /// parntTf; passing false keeps the prefab's local position and size.
    /// </summary>
    public static TowerItem Create(TowerAttackMessage atkMsg,Transform parntTf)
    {
        GameObject inst = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Tower/TowerAtkItem.prefab");
        TowerItem newComp = inst.GetComponent<TowerItem>();
        newComp.transform.SetParent(parntTf, false);
        newComp.TowerAttackMessage = atkMsg;
        return newComp;
    }

    /// <summary>
    /// Setting this draws the row and binds Onclick_MassItem to the row's button.
    /// </summary>
    TowerMassMessage _towerMassMsg;
    public TowerMassMessage TowerMassMessage
    {
        set
        {
            _towerMassMsg = value;
            UpdateDisplay_Mass();
            // Removing before adding leaves exactly one Onclick_MassItem binding when the same row
            // is given a message more than once.
            GetComponent<Button>().onClick.RemoveListener(Onclick_MassItem);
            GetComponent<Button>().onClick.AddListener(Onclick_MassItem);
        }
        get { return _towerMassMsg; }
    }

    void Onclick_MassItem()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.TowerMassWindow, TowerMassMessage);
    }

    public void UpdateDisplay_Mass()
    {
        TowerPlayer leftPlayer = TowerMassMessage.LeftPlayer;

        // The alliance tag is always wrapped in angle brackets here. For example, tag ABC and name
        // Bob give <ABC>Bob, and an empty tag gives <>Bob.
        leftName.text = "<" + leftPlayer.AllianceShortName + ">" + leftPlayer.PlayerName;

        leftHead.SetData(leftPlayer.PlayerHead, leftPlayer.PlayerId);

        peopleCount.text = leftPlayer.GetAtkSoildierCount().ToString();

        typeTxt.text = Language.Trans("##14002");

        // With a defending alliance, the right name reads <alliance>name; without one, it is the
        // defender name plus level, e.g. Bob Lv.5.
        if (TowerMassMessage.DefAlliance != null)
        {
            rightName.text = "<" + TowerMassMessage.DefAlliance + ">" + TowerMassMessage.DefName;
        }
        else
        {
            rightName.text = TowerMassMessage.DefName + " Lv." + TowerMassMessage.DefLv;
        }

		rightHead.SetData(TowerMassMessage.DefHead,TowerMassMessage.DefUserID);

        timeTxt.text = Number2StringUtils.Number2Time(TowerMassMessage.GetRemainingtime());
    }

    public static TowerItem Create(TowerMassMessage massMsg, Transform parntTf)
    {
        GameObject inst = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Tower/TowerPanelItem.prefab");
        TowerItem newComp = inst.GetComponent<TowerItem>();
        newComp.transform.SetParent(parntTf, false);
        newComp.TowerMassMessage = massMsg;
        return newComp;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime")
        {
            // A row made by one Create overload has only that message set, so this branch picks
            // the one that exists.
            if (_towerAtkMsg != null)
            {
                timeTxt.text = Number2StringUtils.Number2Time(TowerAttackMessage.GetRemainingtime());
            }
            else if (_towerMassMsg != null)
            {
                timeTxt.text = Number2StringUtils.Number2Time(TowerMassMessage.GetRemainingtime());
            }
        }
    }
}
