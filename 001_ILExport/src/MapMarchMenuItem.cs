/*
 * A radio button showing one march's icon and progress bar. Setting Data loads the icon and fill,
 * and each ServerTime command refreshes the fill until the item is destroyed.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

class MapMarchMenuItem : RadioButton, ICmdReceiver
{
    private PlayerRouteDataBase data;
    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("ServerTime");
    }

    [SerializeField]
    private UIImage icon = null;
    [SerializeField]
    private Image bar = null;


    public PlayerRouteDataBase Data
    {
        get { return data; }
        set
        {
            data = value;
            UpdateValue();
        }
    }

    /// <summary>
    /// Only ServerTime is handled; it redraws the bar from the route's current progress.
    /// </summary>
    public void HandlerCmd(string cmd, params object[] args)
    {
        switch (cmd)
        {
            case "ServerTime":
                UpdateProgressValue();
                break;
        }
    }

    public void UpdateValue()
    {
        icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(data.GetIcon());
        UpdateProgressValue();
    }

    private void UpdateProgressValue()
    {
        bar.fillAmount = data.GetProgressValue().ProgressValue;
    }

    /// <summary>
    /// Returns an item with no data; the caller must set Data before ServerTime ticks read it.
    /// </summary>
    public static MapMarchMenuItem Create()
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Map/MapMarchMenuItem.prefab");
        MapMarchMenuItem panel = go.GetComponent<MapMarchMenuItem>();
        return panel;
    }

    private void OnDestroy()
    {
        this.UnRegistAllCmd();
    }
}
