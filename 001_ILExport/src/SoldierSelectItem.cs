/*
 * Builds a soldier-choice entry from a prefab that shows the soldier's icon, count and level and
 * calls back with that soldier when clicked. CreateItem instantiates and parents the prefab, and
 * UpdateInfo wires the button and fills the view. SetChoose toggles the selection border.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

public class SoldierSelectItem : MonoBehaviour
{
    #region 全局变量
    [SerializeField]
    protected UIButton btnSelf = null;
    [SerializeField]
    protected UIText countText = null;
    [SerializeField]
    protected UIImage icon = null;
    [SerializeField]
    protected GameObject border = null;

    [SerializeField]
    protected UIText leveTxt = null;
    #endregion

    #region Public方法

    private SoldierSelectItem UpdateInfo(Soldier soldier, CallBack<Soldier> call)
    {
        // Adds a listener rather than replacing one, so each UpdateInfo call adds one more; a null
        // callback is skipped.
        btnSelf.onClick.AddListener(delegate ()
        {
            if (call != null)
                call(soldier);
        });
        icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(soldier.icon_photo);
        countText.text = soldier.Count.ToString();
        leveTxt.text = Language.Trans("##8052",soldier.t_level);
        return this;
    }

    public void SetChoose(bool value)
    {
        border.SetActive(value);
    }
    #endregion

    #region  静态方法
    /// <summary>
    /// 创建军队选择框对象
    /// </summary>
    /// <param name="soldier"></param>
    /// <returns></returns>
    public static SoldierSelectItem CreateItem(Soldier soldier, Transform parent, CallBack<Soldier> call)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Battalion/SoldierSelectItem.prefab");
        go.transform.SetParent(parent, false);
        return go.GetComponent<SoldierSelectItem>().UpdateInfo(soldier, call);
    }
    #endregion
}
