/*
 * Map miracle quick menu. Each Map_GetMiracleInfo command hides the image when there are no
 * miracles; otherwise it shows the image with a big or small sprite. Clicking the menu opens
 * window 404.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Core;

public class MiracleQuickMenu : CmdComponent
{

    [SerializeField]
    protected Image quickMenu = null;
    
    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("Map_GetMiracleInfo");
    }

    public void OnClickQuickMenu()
    {
        UIManager.Instance.ShowWindow((WINDOW_DEF)404);
    }

    //显示
    private void UpdateMenu()
    {
        // Only the first miracle decides the sprite, because both branches return on the first
        // pass. A true IsStateBySMiracle gives the big sprite; otherwise the small one is used.
        if (MapMiracleManager.Instance.GetMiracleInfo().Count == 0)
        {
            quickMenu.gameObject.SetActive(false);
        }
        else
        {
            quickMenu.gameObject.SetActive(true);
            foreach (var miracle in MapMiracleManager.Instance.GetMiracleInfo())
            {
                if (MapMiracleManager.Instance.IsStateBySMiracle(miracle.SID))
                {
                    quickMenu.gameObject.GetComponent<Image>().sprite = ResourceManager.Instance.GetAsset<Sprite>("map_bigMiracle");
                    // SetNativeSize resizes the image to the chosen sprite's own pixel size.
                    quickMenu.gameObject.GetComponent<Image>().SetNativeSize();
                    return;
                }
                else
                {
                    var sprite = ResourceManager.Instance.GetAsset<Sprite>("map_smallMiracle");
                    quickMenu.gameObject.GetComponent<Image>().sprite = ResourceManager.Instance.GetAsset<Sprite>("map_smallMiracle");
                    quickMenu.gameObject.GetComponent<Image>().SetNativeSize();
                    return;
                }
                
            }
        }
        

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd.Equals("Map_GetMiracleInfo"))
        {
            UpdateMenu();
        }
    }
}
