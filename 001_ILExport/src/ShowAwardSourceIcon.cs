/*
 * Clones its own template object under a parent and fills the clone with the entry's sprite and a
 * count prefixed with "+".
 */
using Core;
using UnityEngine;

public class ShowAwardSourceIcon : MonoBehaviour
{
    [SerializeField]
    UIImage icon = null;
    [SerializeField]
    UIText count = null;
    /// <summary>
    /// 在parent下实例化
    /// </summary>
    /// <param name="parent">父对象</param>
    /// <param name="icon">显示内容</param>
    public void InsIcon(Transform parent, IDataDisplayIcon icon)
    {
        var ss = GameObject.Instantiate(gameObject, parent, false).GetComponent<ShowAwardSourceIcon>();
        ss.gameObject.SetActive(true);
        ss.icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(icon.GetIcon());
        // "N0" adds group separators and no decimals, following the current culture; 12345 becomes
        // "+12,345" under en-US.
        ss.count.text = "+" + icon.GetCount().ToString("N0");
    }
}
