/*
 * A clickable guide entry. It dispatches Hint_Start with its serialized id and then closes all
 * windows.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;
using UnityEngine.Events;

public class GuideItem : MonoBehaviour {

    [SerializeField]
    private int id;
    [SerializeField]
    private Text name = null;
    [SerializeField]
    private Text rank = null;
    [SerializeField]
    private Image icon = null;
    [SerializeField]
    private Clickable touch = null;

    private void Awake()
    {
        touch.OnClick.AddListener(GotoScene);
    }

    private void GotoScene()
    {
        // The id comes from the prefab's serialized field; Create does not set it.
        CMDCenter.DispatchCmd(CMDDef.Hint_Start,id);
        UIManager.Instance.CloseAllWindows();
    }

    /// <summary>
    /// Create instantiates the prefab synchronously and parents it with local layout values kept.
    /// </summary>
    public static GuideItem Create(Transform t)
    {
        GameObject gameObj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/More/GuideItem.prefab");
        GuideItem item = gameObj.GetComponent<GuideItem>();
        item.transform.SetParent(t, false);
        return item;
    }
}
