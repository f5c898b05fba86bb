/*
 * Has no behaviour of its own: Start and HandlerCmd are empty. ShowGameObject loads the detail
 * prefab, parents it and makes it the first sibling.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 医院详细面板
/// </summary>
public class HospitalDetailPanel : CmdComponent
{
    void Start()
    {
       
    }


    public override void HandlerCmd(string cmd, params object[] args)
    {
    }
    public static GameObject ShowGameObject(Transform parent)
    {
        GameObject g = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hospital/DetailPanel.prefab");
        g.transform.SetParent(parent, false);
        g.transform.SetAsFirstSibling();
        return g;
    }
}
