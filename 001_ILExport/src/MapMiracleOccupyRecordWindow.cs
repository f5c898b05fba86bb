/*
 * Shows the occupation record of a miracle, with a description line and one scroll row per record.
 * Awake registers "Map_MiracleOccupy" and sets the column headers. SetInitParams picks the
 * description. The rows are added later, when HandlerCmd receives that command with the manager as
 * args[0].
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class MapMiracleOccupyRecordWindow :UIWindow
{
    MapDataSpecial data;
    [SerializeField]
    private Text decs = null;
    [SerializeField]
    private ScrollRect scrollRect = null;
    [SerializeField]
    private Text OccupyName = null;
    [SerializeField]
    private Text OccupyTime = null;


    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("Map_MiracleOccupy");
        backButton.onClick.AddListener(Close);
        OccupyName.text = Language.Trans("##10590");
        OccupyTime.text = Language.Trans("##10591");
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        data = args[0] as MapDataSpecial;
        // A false result gives a fixed text; a true one gives a text that includes the miracle's
        // name.
        if (!MapMiracleManager.Instance.IsStateBySMiracle(data.TargetId))
        {
            decs.text = Language.Trans("##10726");
        }
        else
        {
            decs.text = Language.Trans("##10593", data.Name);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Map_MiracleOccupy")
        {
            // The row background alternates, starting shown: the first row is shown, the second
            // hidden, the third shown, and so on.
            bool bg = true;
            MapMiracleManager miracleManager = args[0] as MapMiracleManager;
            // Rows are appended, so a repeated command adds a second set after the first.
            foreach (var item in miracleManager.GetOccInfo())
            {
                MiracleWarItem warItem = MiracleWarItem.Create(scrollRect.content.transform, item);
                warItem.bg.gameObject.SetActive(bg);
                bg = !bg;
            }
        }
    }

}
