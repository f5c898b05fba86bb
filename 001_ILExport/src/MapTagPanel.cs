/*
 * Draws a map label made of TextMesh texts and SpriteRenderer parts: a level badge, a name, an
 * optional health bar and an owner flag. Each UpdateData overload first shows or hides the four
 * parts and picks the atlas sprite for current_Bg. It then fills the level, name and state through
 * the public setters. SetName also resizes the backgrounds from the name's length via
 * UpdateBgWidth, so any width or position an overload wants to keep must be set after that call.
 * Create builds a new panel from a prefab.
 */
using Core;
using UnityEngine;

/// <summary>
/// 显示Ui栏.
/// </summary>
class MapTagPanel : ControlEnable
{
    [SerializeField]
    TextMesh level_Text = null;
    [SerializeField]
    TextMesh name_Text = null;

    [SerializeField]
    SpriteRenderer progress_Content = null;
    [SerializeField]
    SpriteRenderer progress_Bg = null;
    [SerializeField]
    SpriteRenderer level_Bg = null;
    [SerializeField]
    SpriteRenderer current_Bg = null;

    [SerializeField]
    SpriteRenderer flag_Img = null;

    /// <summary>
    /// Badge position used only by UpdateData(int), which raises the badge to y 1.3 when no name is
    /// shown; levelNormalPos keeps it at y 0, and UpdateBgWidth may later change its x.
    /// </summary>
    Vector3 levelNoNamePos = new Vector3(1, 1.3f, -0.3f);    //没有名字的坐标
    Vector3 levelNormalPos = new Vector3(1, 0, -0.3f);  //普通等级坐标

    //awake.
    void Awake()
    {
        // Only current_Bg's sprite is reassigned later, so level_Bg and progress_Bg keep the
        // sprites set here for the panel's lifetime.
        level_Bg.sprite = SpriteAtlasCache.Instance.GetSprite("MapTerrain_UI_3", "Map_Terrain");
        current_Bg.sprite = SpriteAtlasCache.Instance.GetSprite("MapTerrain_UI_4", "Map_Terrain");
        progress_Bg.sprite = SpriteAtlasCache.Instance.GetSprite("map_progress_bg_01", "Map_Terrain");
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="level"></param>
    /// <param name="name"></param>
    /// <param name="state"></param>
    public void UpdateData(int level, string name, MapCell.StateEnum state)
    {
        // Each overload sets all four visibilities, so a reused panel never keeps the flag or bar
        // from an earlier layout.
        flag_Img.gameObject.SetActive(false);
        current_Bg.gameObject.SetActive(true);
        progress_Bg.gameObject.SetActive(false);
        level_Bg.gameObject.SetActive(true);
        current_Bg.sprite = SpriteAtlasCache.Instance.GetSprite("MapTerrain_UI_4", "Map_Terrain");
        // The badge is reset before SetName, whose UpdateBgWidth then moves its x left for names
        // longer than five characters.
        level_Bg.transform.localPosition = levelNormalPos;
        SetLevel(level);
        SetName(name);
        SetState(state);
    }

    /// <summary>
    /// 更新，不需要设置状态
    /// </summary>
    /// <param name="level"></param>
    /// <param name="name"></param>
    public void UpdateData(int level, string name)
    {
        flag_Img.gameObject.SetActive(false);
        current_Bg.gameObject.SetActive(true);
        progress_Bg.gameObject.SetActive(false);
        level_Bg.gameObject.SetActive(true);
        level_Bg.transform.localPosition = levelNormalPos;
        current_Bg.sprite = SpriteAtlasCache.Instance.GetSprite("MapTerrain_UI_4", "Map_Terrain");
        SetLevel(level);
        SetName(name);
        // Without a state argument, the texts take the neutral orange.
        SetState(MapCell.StateEnum.Neutral);
    }

    /// <summary>
    /// 设置名称和血量进度
    /// </summary>
    /// <param name="name"></param>
    public void UpdateData(string name, float hpProgress)
    {
        //设置相关精灵
        flag_Img.gameObject.SetActive(false);
        current_Bg.gameObject.SetActive(true);
        progress_Bg.gameObject.SetActive(true);
        // This layout hides the badge and shows the bar; SetState(Neutral) below changes only
        // colors, so progress_Content keeps whatever fill sprite an earlier non-neutral state set.
        level_Bg.gameObject.SetActive(false);
        current_Bg.sprite = SpriteAtlasCache.Instance.GetSprite("MapTerrain_UI_5", "Map_Terrain");
        SetName(name);
        SetState(MapCell.StateEnum.Neutral);
        // hpProgress goes straight into the fill's x scale without clamping.
        SetProgressValue(hpProgress);
    }

    /// <summary>
    /// 设置，只有name和state.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="state"></param>
    public void UpdateData(string name, MapCell.StateEnum state)
    {
        flag_Img.gameObject.SetActive(false);
        current_Bg.gameObject.SetActive(true);
        progress_Bg.gameObject.SetActive(false);
        level_Bg.gameObject.SetActive(false);

        current_Bg.sprite = SpriteAtlasCache.Instance.GetSprite("MapTerrain_UI_5", "Map_Terrain");

        SetName(name);
        SetState(state);

        // The fixed 2.6 width must come after SetName, because UpdateBgWidth would otherwise
        // replace it with the name-based width.
        SetSpriteWidth(2.6f, current_Bg);
    }

    /// <summary>
    /// 只有等级
    /// </summary>
    public void UpdateData(int level)
    {
        flag_Img.gameObject.SetActive(false);
        // Only the badge stays visible; SetName is not called, so name_Text and the widths keep
        // what the last name set.
        current_Bg.gameObject.SetActive(false);
        progress_Bg.gameObject.SetActive(false);
        level_Bg.gameObject.SetActive(true);
        //设置相关精灵
        current_Bg.sprite = SpriteAtlasCache.Instance.GetSprite("MapTerrain_UI_4", "Map_Terrain");
        level_Bg.transform.localPosition = levelNoNamePos;
        SetLevel(level);
        SetState(MapCell.StateEnum.Neutral);
    }

    /// <summary>
    /// 雕人塔
    /// </summary>
    /// <param name="level"></param>
    /// <param name="state"></param>
    public void UpdateData(int level, MapCell.StateEnum state)
    {
        flag_Img.gameObject.SetActive(true);
        current_Bg.gameObject.SetActive(true);
        progress_Bg.gameObject.SetActive(true);
        level_Bg.gameObject.SetActive(true);
        //设置相关精灵
        current_Bg.sprite = SpriteAtlasCache.Instance.GetSprite("MapTerrain_UI_4", "Map_Terrain");
        level_Bg.transform.localPosition = levelNormalPos;
        // No progress value is set in this layout, so the visible bar keeps its last scale, while
        // SetState picks the flag and fill sprites.
        SetName(Core.Language.Trans("##3172"));
        SetLevel(level);
        SetState(state);
    }

    //设置level
    public void SetLevel(int level)
    {
        level_Text.text = level.ToString();
    }

    /// <summary>
    /// 设置名称
    /// </summary>
    /// <param name="name"></param>
    public void SetName(string name)
    {
        name_Text.text = name;
        UpdateBgWidth();
    }

    //更新Bg的宽度
    void UpdateBgWidth()
    {
        // Width starts at 1.6 and grows 0.1 per character beyond five, capped at 2; e.g. an
        // 8-character name gives lenReduce 3, w 1.9 and badge x 0.7.
        string name = name_Text.text;
        int len = name.Length;
        float w = 1.6f;
        float checkLevelX = 1;
        if (len > 5)
        {
            int lenReduce = len - 5;
            w += lenReduce * 0.1f;
            w = w > 2f ? 2f : w;
            // The badge shift is not capped: a 12-character name gives w 2 but x 0.3, and it keeps
            // moving left for longer names.
            checkLevelX -= lenReduce * 0.1f;
        }
        float scale = w;
        SetSpriteWidth(scale, progress_Content);
        SetSpriteWidth(scale, progress_Bg);
        SetSpriteWidth(w, current_Bg);
        SetTransformX(checkLevelX, level_Bg.transform);
        // The fill starts at -w/2, e.g. -0.95 for w 1.9.
        SetTransformX(-(scale * 0.5f), progress_Content.transform);
    }

    //设置sprite 宽度
    void SetSpriteWidth(float width, SpriteRenderer renderer)
    {
        var v = renderer.size;
        v.x = width;
        renderer.size = v;
    }

    void SetTransformX(float x, Transform tr)
    {
        var v = tr.localPosition;
        v.x = x;
        tr.localPosition = v;
    }

    /// <summary>
    /// 设置血量
    /// </summary>
    /// <param name="value"></param>
    public void SetProgressValue(float value)
    {
        // Only x scale changes; 0.5 gives a half-scale fill, and y and z keep their values.
        var v = progress_Content.transform.localScale;
        v.x = value;
        progress_Content.transform.localScale = v;
    }

    /// <summary>
    /// 设置状态
    /// </summary>
    /// <param name="state"></param>
    public void SetState(MapCell.StateEnum state)
    {
        // Neutral only recolors the texts, and enum values not listed here change nothing.
        switch (state)
        {
            case MapCell.StateEnum.Neutral://橙色
                level_Text.color = ColorCC.orangeColor;
                name_Text.color = ColorCC.orangeColor;
                break;
            case MapCell.StateEnum.Self://绿色
                level_Text.color = ColorCC.greenColor;
                name_Text.color = ColorCC.greenColor;
                progress_Content.sprite = SpriteAtlasCache.Instance.GetSprite("map_progress_01", "Map_Terrain");
                flag_Img.sprite = SpriteAtlasCache.Instance.GetSprite("MapTerrain_UI_8", "Map_Terrain");
                break;
            case MapCell.StateEnum.Legion://蓝色
                level_Text.color = ColorCC.blueColor;
                name_Text.color = ColorCC.blueColor;
                progress_Content.sprite = SpriteAtlasCache.Instance.GetSprite("map_progress_02", "Map_Terrain");
                flag_Img.sprite = SpriteAtlasCache.Instance.GetSprite("MapTerrain_UI_7", "Map_Terrain");
                break;
            case MapCell.StateEnum.Enemy://白色
                level_Text.color = ColorCC.whiteColor;
                name_Text.color = ColorCC.whiteColor;
                progress_Content.sprite = SpriteAtlasCache.Instance.GetSprite("map_progress_03", "Map_Terrain");
                flag_Img.sprite = SpriteAtlasCache.Instance.GetSprite("MapTerrain_UI_6", "Map_Terrain");
                break;
        }
    }

    /// <summary>
    /// 创建
    /// </summary>
    /// <returns></returns>
    public static MapTagPanel Create()
    {
        // If the prefab has no MapTagPanel component, GetComponent returns null and so does
        // Create.
        var prefab = ResourceManager.Instance.GetAsset<GameObject>("MapNameTagPanel");
        //实例化
        var go = GameObject.Instantiate(prefab).GetComponent<MapTagPanel>();
        return go;
    }
}
