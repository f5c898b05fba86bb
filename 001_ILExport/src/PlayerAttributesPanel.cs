/*
 * Lists the player's city properties in a scroll view, one row per property ID from the
 * CITY_PROPERTY config. The list is built in Start and rebuilt when certain registered commands
 * arrive. Each rebuild destroys every existing row first, then creates new rows in config order.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class PlayerAttributesPanel : NetWorkCmdComponent
{
    [SerializeField]
    private ScrollRect scrollView = null;
    protected override void Awake()
    {
        this.RegistCmd("PlayerLogin");
        this.RegistCmd("Tecnology_Complete");
        this.RegistCmd("Player_UpdateStatusProperty");
        this.RegistCmd("Building_BuildComplete");
        this.RegistCmd("VIP_LEVELUP");
    }
    void Start()
    {
        this.UpdatePlyaerAttributesinfos();
    }
    public void ClearViews()
    {
        int length = scrollView.content.transform.childCount;
        // Children are destroyed from the last index down; Destroy is deferred to the end of the
        // frame.
        for (int i = length - 1; i >= 0; i--)
        {
            GameObject.Destroy(scrollView.content.transform.GetChild(i).gameObject);
        }
    }
    private void UpdatePlyaerAttributesinfos()
    {
        ClearViews();
        StatusPropertyCollect _data = Player.Instance.Property;
        int[] _cityPropertyData = CommonConfig.GetConfig(CommonCfgType.CITY_PROPERTY).Datas;        
        Sprite _spt = ResourceManager.Instance.GetAsset<Sprite>("pb_panel_009");
        bool IsOdd = true;
        for (int i = 0; i < _cityPropertyData.Length; i++)
        {
            StatusPropertyItem _statuspropertyitem = StatusPropertyItem.CreateInstant(1);
            _statuspropertyitem.transform.SetParent(scrollView.content, false);
            _statuspropertyitem.SetData(_data.GetDescription((StatusPropertyType)_cityPropertyData[i]));
            // IsOdd starts true, so rows 0, 2, 4 and so on get the striped sprite, and the others
            // keep the template's sprite.
            if (IsOdd)
            {
                _statuspropertyitem.GetComponent<Image>().sprite = _spt;
            }
            IsOdd = !IsOdd;
        }
        // Forces the content height to be recomputed now for the new rows.
        scrollView.content.gameObject.GetComponent<ContentSizeFitter>().SetLayoutVertical();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        switch (cmd)
        {
            case "PlayerLogin":
            case "Player_UpdateStatusProperty":
            case "VIP_LEVELUP":
            case "Building_BuildComplete":
                // Only these four commands rebuild the list; any other command, including the
                // other registered ones, only reaches the base handler.
                UpdatePlyaerAttributesinfos();
                break;
            default:
                break;
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
    }
}
