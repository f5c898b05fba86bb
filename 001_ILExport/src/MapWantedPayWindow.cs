/*
 * Asks the player to confirm paying silver for a wanted target at a chosen level. SetInitParams
 * stores the model and level, then UpdateInfo works out the cost from daily state 9 and fills in
 * the texts and icon. Confirm looks up the NPC for that type and level, checks the player's silver
 * and sends NetMapWanted. A reply to that request closes the window.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MapWantedPayWindow : UIWindow
{
    [SerializeField]
    protected Text cue = null;
    [SerializeField]
    protected Text cueSilver = null;
    [SerializeField]
    protected Button confirm = null;
    [SerializeField]
    protected Button cancel = null;
    [SerializeField]
    protected Image icon = null;

    private const ushort maxConsume = 200;
    /// <summary>
    /// Cost for each daily count: the first five are free, then 5, 20 and 50 silver for five counts
    /// each. A count of 20 or more costs maxConsume.
    /// </summary>
    private ushort[] consumeArray = new ushort[] { 0, 0, 0, 0, 0, 5, 5, 5, 5, 5, 20, 20, 20, 20, 20, 50, 50, 50, 50, 50 };

    private MapWantedModel data;
    private int level = 0;
    private int needConsume;

    protected override void Awake()
    {
        base.Awake();
        cancel.onClick.AddListener(Close);
        backButton.onClick.AddListener(Close);
        confirm.onClick.AddListener(OnClickConfirm);
    }

    void UpdateInfo()
    {
        int index = Player.Instance.DailyState.GetState(9);
        // A count of 7 costs 5 silver, and a count of 25 falls through to 200.
        if (index >= consumeArray.Length)
        {
            needConsume = maxConsume;
        }
        else
        {
            // The count indexes the table as in the list window, clamped at 0.
            index = index < 0 ? 0 : index;
            needConsume = consumeArray[index];
        }

        cue.text = Language.Trans("##10622", data.Name, level);
        cueSilver.text = Language.Trans("##10621", needConsume);

        icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(data.Icon);
    }
   
    void OnClickConfirm()
    {
        // A null result means no NPC exists for this type and level, so the ##3079 tip appears
        // instead.
        var npc = MapNpcFactory.GetIdByLevelAndType(data.Type, level);
        if (npc != null)
        {
            // A player with too little silver gets the ##10666 tip, and nothing is sent.
            if (Player.Instance.Silver >= needConsume)
            {
                NetMapWanted netMapWanted = new NetMapWanted(npc.Sid, needConsume);
                netMapWanted.Exec();
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapWantedPayWindow);
            }
            else
            {//银币不足
                TipsCoontrol.Show(Language.Trans("##10666"), TipType.TWO);
            }
        }
        else
        {
            TipsCoontrol.Show(Language.Trans("##3079"), TipType.TWO);
        }
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        data = args[0] as MapWantedModel;
        // args[1] must be a boxed int. UpdateInfo needs both data and level, so it runs only after
        // they are set.
        level = (int)args[1];

        UpdateInfo();
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        if (requester is NetMapWanted)
        {
            Close();
        }
    }
}
