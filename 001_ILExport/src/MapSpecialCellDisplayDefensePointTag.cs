/*
 * Shows a miracle's defense points as text and as a progress bar scaled by points over 1000, along
 * with a countdown and a status name. UpdateInfo seeds the countdown m_time from the data, and
 * each "ServerTime" command ticks it down by one. Once it goes below zero, it resets to 1800 and
 * the name text is replaced. Create assigns Data before parenting, so the text is filled in
 * immediately, while the sprites arrive in Start.
 */
using UnityEngine;
using Core;

public class MapSpecialCellDisplayDefensePointTag : CmdComponent
{
    [SerializeField]
    SpriteRenderer progress_Content = null;
    [SerializeField]
    SpriteRenderer progress_Bg = null;
    [SerializeField]
    TextMesh defensePoint = null;
    [SerializeField]
    TextMesh mapMiracleName = null;
    [SerializeField]
    TextMesh mapMiracleCue = null;
    [SerializeField]
    SpriteRenderer cueBtn = null;
    [SerializeField]
    SpriteRenderer current_Bg = null;

    private int m_point;
    /// <summary>
    /// Fixed denominator for the bar; for example, 250 points gives an x scale of 0.25.
    /// </summary>
    private ushort m_maxPoint = 1000;
    private int m_time;
    private MapDataSpecial data;
    private bool isSwear = true;
    public MapDataSpecial Data
    {
        set
        {
            data = value;
            UpdateInfo();
        }
        get
        {
            return data;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd(CMDDef.Map_UpdateDefensePoint);
        this.RegistCmd("ServerTime");
        this.RegistCmd("PlayerLogin");
    }

    void Start()
    {
        // All four sprites come from the "Map_Terrain" atlas and are set in Start, after Create
        // has already filled in the text.
        progress_Bg.sprite = SpriteAtlasCache.Instance.GetSprite("map_progress_bg_02", "Map_Terrain");
        progress_Content.sprite = SpriteAtlasCache.Instance.GetSprite("map_progress_01", "Map_Terrain");
        cueBtn.sprite = SpriteAtlasCache.Instance.GetSprite("pb_btn_help", "Map_Terrain");
        current_Bg.sprite = SpriteAtlasCache.Instance.GetSprite("MapTerrain_UI_10", "Map_Terrain");
    }

    public int GetSid()
    {
        return data.TargetId;
    }
    /// <summary>
    /// Ticks the countdown once for each cell in the manager whose TargetId matches id, when id is this tag's own.
    /// </summary>
    public void UpdateCellTagState(ushort id)
    {
        var dic = SingletonBehaviour<MapSpecialManager>.Instance.GetSpecicalCellDic();
        foreach (var item in dic.Values)
        {
            if (item.Data.TargetId == id && data.TargetId == id)
            {
                UpdateNextTime();
            }
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd.Equals(CMDDef.Map_UpdateDefensePoint)){
            // args[0] must be a boxed ushort; unboxing a boxed int as ushort throws
            // InvalidCastException.
            ushort id = (ushort)args[0];
            UpdateCellTagState(id);
        }
        else if (cmd.Equals("PlayerLogin")){
            UpdateInfo();
        }
        else if (cmd.Equals("ServerTime"))
            UpdateNextTime();
        else if (cmd.Equals(CMDDef.Map_GetMiracleInfo))
        {
            // Only hides the object. MapSpecialCell still holds the reference and destroys it when
            // it switches tags.
            if (data != null)
            {
                gameObject.SetActive(false);
            }
        }
    }

    void UpdateNextTime()
    {
        // The counter is decremented before it is displayed. From 0 it shows -1, and the next tick
        // takes the else branch and resets it to 30 * 60 = 1800.
        if (m_time >= 0)
        {
            m_time--;
            if (!data.IsDefenseState)
            {
                mapMiracleCue.text = Language.Trans("##10694", Number2StringUtils.Number2Time_Ex(m_time));
            }
            else
            {
                mapMiracleCue.text = Language.Trans("##10691", Number2StringUtils.Number2Time_Ex(m_time), 100);
            }
            // The bar is re-read from data on every tick, so it follows DefensivePoint even
            // without a Map_UpdateDefensePoint command.
            SetProgressValue(data.DefensivePoint * 1.0f / m_maxPoint);
        }
        else
        {
            m_time = 30 * 60;
            mapMiracleName.text = Language.Trans("##10693");
            isSwear = false;
        }
    }

    void UpdateInfo()
    {
        MapMiracle model = BaseConfig<MapMiracle, MapMiracleFactory>.CreateEntity((ushort)data.TargetId);
        defensePoint.text = Language.Trans("##10690", data.DefensivePoint, m_maxPoint);
        mapMiracleName.text = data.MiracleDefenseState;

        // The defense state decides both the countdown source (NextAddDefenseTime or
        // ArriveOccupyTime) and the text key. The defense key also receives an extra argument,
        // 100.
        if (data.IsDefenseState)
        {
            m_time = data.NextAddDefenseTime;
            mapMiracleCue.text = Language.Trans("##10691", Number2StringUtils.Number2Time_Ex(m_time), 100);
            isSwear = false;
           
        }
        else
        {
            m_time = data.ArriveOccupyTime;
            mapMiracleCue.text = Language.Trans("##10694", Number2StringUtils.Number2Time_Ex(m_time));

        }

        // The progress bar is set here only for Miracle data, although UpdateNextTime sets it
        // regardless of type.
        if (Data.Type == MapDataSpecial.MapSpecialType.Miracle)
        {
            SetProgressValue(data.DefensivePoint * 1.0f/m_maxPoint);
        }                
    }

    public static MapSpecialCellDisplayDefensePointTag Create(MapDataSpecial mapData,Transform transform)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("OtherPrefabs/Map/MapSpecialCellDisplayDefensePointTag.prefab", null, false);
        var com = obj.GetComponent<MapSpecialCellDisplayDefensePointTag>();
        com.Data = mapData;
        // Local z is set to 1.5 before SetParent(transform, false), which keeps local values.
        // MapSpecialCell then replaces the whole localPosition right after creation.
        com.transform.localPosition = new Vector3(com.transform.localPosition.x,com.transform.localPosition.y, 1.5f);
        com.transform.SetParent(transform, false);
        return com;
    }

    public void UpdatePoint(int point)
    {
        m_point = point;
        // UpdateInfo rebuilds every text from data and restarts m_time from the data's times.
        UpdateInfo();
    }

    /// <summary>
    /// Only the x scale changes, and the value is not clamped, so more than 1000 points stretches
    /// the bar past full width.
    /// </summary>
    public void SetProgressValue(float value)
    {
        Vector3 v = progress_Content.transform.localScale;
        v.x = value;
        progress_Content.transform.localScale = v;
    }
}
