/*
 * A confirmation window for signing up to a map miracle. SetInitParams takes the MapDataSpecial
 * and looks up its MapMiracle config. Start then shows the player's legion gold, a prompt naming
 * the target and the miracle's icon.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class MapMiracleSignWindow : UIWindow
{
    #region   UI
    [SerializeField]
    protected Button m_close = null;
    [SerializeField]
    protected Button m_confirm = null;
    [SerializeField]
    protected Text legionGold = null;
    [SerializeField]
    protected Text cue = null;
    [SerializeField]
    protected Image miracleIcon = null;
    #endregion

    private MapDataSpecial data;
    private MapMiracle mapMiracle;
    private const short signGodl = 2000;
    protected override void Awake()
    {
        base.Awake();
        this.backButton.onClick.AddListener(() => { Close(); });
        this.m_close.onClick.AddListener(() => { Close(); });
        this.m_confirm.onClick.AddListener(() => { OnClickSign(); });
    }

    protected override void Start()
    {
        legionGold.text = Player.Instance.LegionMgr.Self.Gold.ToString();
        // Start relies on data and mapMiracle, so SetInitParams must have been called with a
        // MapDataSpecial before the window starts.
        cue.text = Language.Trans("##10612", data.Name);
        miracleIcon.sprite = SpriteAtlasCache.Instance.GetSprite(mapMiracle.icon, "SpecialNpc");
    }

    private void OnClickSign()
    {
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        data = args[0] as MapDataSpecial;
        // TargetId is narrowed to ushort to match the key type the config lookup takes.
        mapMiracle = BaseConfig<MapMiracle, MapMiracleFactory>.CreateEntity((ushort)data.TargetId);
    }
}
