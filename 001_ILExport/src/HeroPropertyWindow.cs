/*
 * Lists a hero's detailed attributes as alternating rows in a scroll view. The collect passed in
 * first gets the player's properties merged in. Then one row is built for each property id in the
 * HERO_DETAIL config. After a login the rows are destroyed and built again.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class HeroPropertyWindow : UIWindow
{
    public override void SetInitParams(params object[] args)
    {
        // args[0] must be a StatusPropertyCollect; any other type becomes null here, and
        // UpdateInfo then has no collect to read.
        status = args[0] as StatusPropertyCollect;
       
        UpdateInfo();
    }
    protected override void Awake()
    {
        backButton.onClick.AddListener(Close);
        ExtensionICmdReceiver.RegistCmd(this, "PlayerLogin", false);
        ExtensionICmdReceiver.RegistCmd(this, "Native_KeyDown_Back", false);
    }
    private void UpdateInfo()
    {
        int i;

        // 刷新缓存，但是不需要 全部刷新 一次
        var refreshDictionary =
            new System.Collections.Generic.Dictionary<StatusPropertyType, bool>(3)
                {
                    { StatusPropertyType.HeroAttack, true },
                    { StatusPropertyType.HeroDefense, true },
                    { StatusPropertyType.ArmyAdd, true },
                };

        // Merges the player's properties except attack, defense and army capacity, which keep the
        // hero's own values.
        status.Add(Player.Instance.Property, refreshDictionary);
        
        // The config's id array sets both which properties appear and their order.
        int[] ids = CommonConfig.GetConfig(CommonCfgType.HERO_DETAIL).Datas;

        StatusPropertyCollect allAttrs = Player.Instance.Property;

        Sprite garySprite = ResourceManager.Instance.GetAsset<Sprite>("pb_panel_009");

        for (i = 0; i < ids.Length; i++)
        {
            StatusPropertyItem pty = StatusPropertyItem.CreateInstant(1);
            pty.transform.SetParent(scrollView.content, false);
            pty.SetData(status.GetDescription((StatusPropertyType)ids[i]));

            // Rows 0, 2, 4 and so on get the alternate background, which stripes the list.
            if (i % 2 == 0)
            {
                pty.GetComponent<Image>().sprite = garySprite;
            }
        }
        // Makes the content fitter resize now, so the scroll range matches the new rows.
        scrollView.content.gameObject.GetComponent<ContentSizeFitter>().SetLayoutVertical();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "PlayerLogin")
        {
            // Iterates from the last child down so each index is still valid when its child is
            // passed to Destroy.
            for (int i = scrollView.content.transform.childCount - 1; i >= 0; i--)
            {
                //销毁子物体
                GameObject.Destroy(scrollView.content.transform.GetChild(i).gameObject);
            }
            // UpdateInfo merges the player's properties into status again before rebuilding.
            UpdateInfo();
        }
    }

    [SerializeField]
    protected ScrollRect scrollView = null;

    private StatusPropertyCollect status = null;
}
