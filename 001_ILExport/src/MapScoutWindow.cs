/*
 * Confirmation window for scouting a map position: SetInitParams reads the target position and id
 * from its arguments and shows the cost, and the confirm click closes the window and sends
 * NetMapScout with those values.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class MapScoutWindow : UIWindow
{
    [SerializeField]
    private UIText position_Txt = null;
    [SerializeField]
    private UIText money_Txt = null;

    private GamePosition gp;
    private int targentId;
    private int needConsume;
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    public override void SetInitParams(params object[] args)
    {
        gp = args[0] as GamePosition;
        position_Txt.text = Language.Trans("##3052", gp.X,gp.Y);
        // The cost is twice the level of the ShiZhengTing building, e.g. level 5 gives 10.
        needConsume = Player.Instance.City.GetFuncBuilding(BuildingType.ShiZhengTing).Level * 2;
        money_Txt.text = needConsume.ToString();
        targentId = int.Parse(args[1].ToString());
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void CancelOnClick()
    {
        Close();
    }

    public void SureOnClick()
    {
        Close();
        new NetMapScout(gp.X, gp.Y, targentId, needConsume).Exec();
    }
}
