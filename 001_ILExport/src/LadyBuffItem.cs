/*
 * Shows one buff as an icon with a remaining-time label. Create instantiates the prefab, stores
 * the buff and draws it. Start registers for "ServerTime", and each such command redraws only the
 * countdown. A click opens a tooltip with the buff's description and name at the item's screen
 * position.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;



public class LadyBuffItem : CmdComponent
{
    [SerializeField]
    protected UIImage icon = null;
    [SerializeField]
    protected UIText cdText=null;

    private BaseGain buff;

    private void Start()
    {
        this.RegistCmd("ServerTime");
    }

    private void UpdateDisplay() {
        icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(buff.Icon);
        // The icon is set only here; the ServerTime handler rewrites just this text.
        cdText.text = Number2StringUtils.Number2Time(buff.GetRemainingtime());

    }

    /// <summary>
    /// 处理命令
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="args"></param>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime")
        {
            cdText.text = Number2StringUtils.Number2Time(buff.GetRemainingtime());
        }
    }

    public void ItemClickHandler() {
        TipsDescCoontrol.Show(buff.Des, buff.Name,UIManager.Instance.UICamera.WorldToScreenPoint(transform.position), 0);
    }

    public static LadyBuffItem Create(Transform parent, BaseGain buff)
    {
        GameObject p = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Lady/LadyBuffItem.prefab", parent);
        LadyBuffItem item = p.GetComponent<LadyBuffItem>();
        item.buff = buff;
        item.UpdateDisplay();
        return item;
    }

}
