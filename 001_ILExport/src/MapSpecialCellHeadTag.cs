/*
 * Displays the holder of a miracle on the map: a three-layer legion flag, the owner text, the
 * miracle name and a countdown. The flag is set once, when Create assigns Data. MapSpecialCell
 * then calls UpdateData on every refresh to set the texts and target time. Each "ServerTime"
 * command recomputes the remaining time as target minus ServerUTC. Before any Map_GetMiracleInfo
 * command the target is the stored dateTime; afterwards it is read live from data.NextTime.
 */
using Core;
using UnityEngine;

public class MapSpecialCellHeadTag : CmdComponent
{
    [SerializeField]
    SpriteRenderer name_Bg = null;
    [SerializeField]
    TextMesh name_Txt = null;
    [SerializeField]
    SpriteRenderer color = null;
    [SerializeField]
    SpriteRenderer frame = null;
    [SerializeField]
    SpriteRenderer emblem = null;
    [SerializeField]
    SpriteRenderer time_Image = null;
    [SerializeField]
    TextMesh time_Txt = null;

    [SerializeField]
    private TextMesh mapMiracleName = null;

    private int dateTime;
    private string legionNick;
    private bool isUpdate = false;
    private MapDataSpecial data = null;

    public MapDataSpecial Data
    {
        set
        {
            data = value;
            UpdateFlagInfo();
        }
        get 
        {
            return data;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("ServerTime");
        this.RegistCmd(CMDDef.Map_GetMiracleInfo);
    }

    private void Start()
    {
        // A fixed background size, applied in Start.
        name_Bg.size = new Vector2(5.5f, 2.2f);    
    }

    /// <summary>
    /// 更新城旗信息
    /// </summary>
    void UpdateFlagInfo()
    {
        // GetLegionFlag is called once per layer: index 2 is the colour, 0 the frame and 1 the
        // emblem, so the returned list needs at least three entries.
        color.sprite  = ResourceManager.Instance.GetAsset<Sprite>(MapMiracleManager.Instance.GetLegionFlag(data.LegionIcon)[2].Image);
        frame.sprite = ResourceManager.Instance.GetAsset<Sprite>(MapMiracleManager.Instance.GetLegionFlag(data.LegionIcon)[0].Image);
        emblem.sprite = ResourceManager.Instance.GetAsset<Sprite>(MapMiracleManager.Instance.GetLegionFlag(data.LegionIcon)[1].Image);
    }

    public void UpdateData(string mapMiracleName,string name, string legionNick, int time)
    {
        this.dateTime = time;
        this.legionNick = legionNick;
        this.mapMiracleName.text = mapMiracleName;
        // The owner line combines the legion nick and the name through one translation key.
        name_Txt.text = Language.Trans("##10592", this.legionNick, name);
    }

    void UpdateTimeData()
    {
        if (!isUpdate)
        {
            // Remaining time is target minus server time; for example, dateTime 1000 with
            // ServerUTC 940 formats 60.
            time_Txt.text = Number2StringUtils.Number2Time_Ex(dateTime - ServerDateSync.Instance.ServerUTC);            
        }
        else
        {
            time_Txt.text = Number2StringUtils.Number2Time_Ex(data.NextTime - ServerDateSync.Instance.ServerUTC);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        switch (cmd)
        {
            case "ServerTime":
                UpdateTimeData();                
                break;
            case CMDDef.Map_GetMiracleInfo:
                // Nothing resets this flag, so from the first Map_GetMiracleInfo on, the countdown
                // always uses data.NextTime.
                isUpdate = true;
                break;
        }
    }

    public static MapSpecialCellHeadTag Create(MapDataSpecial data)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("OtherPrefabs/Map/MapSpecialCellHead.prefab", null, false);
        var com = obj.GetComponent<MapSpecialCellHeadTag>();        
        com.Data = data;
        return com;
    }
}
