/*
 * Shows a soldier's head icon, level and count. With no soldier set, it falls back to a default
 * head and a count of 0. Clicks are forwarded to an optional callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
/// <summary>
/// 士兵头像管理类
/// </summary>
public class SoldierHeadItem : MonoBehaviour
{
    public CallBack0 CallBack;
    [SerializeField]
    private Sprite defaultHead = null;
    [SerializeField]
    private UIImage head = null;
    [SerializeField]
    private UIText levelTxt = null;
    [SerializeField]
    private UIText count = null;
    private Soldier _soldier;
    /// <summary>
    /// Assigning a soldier redraws at once, so callers need not call UpdateDisplay after setting
    /// it.
    /// </summary>
    public Soldier Soldier
    {
        get { return _soldier; }
        set
        {
            _soldier = value;
            UpdateDisplay();
        }
    }

    public void UpdateDisplay()
    {
        if (Soldier == null)
        {
            head.sprite = defaultHead;
            count.text = "0";
        }
        else
        {
            head.sprite = ResourceManager.Instance.GetAsset<Sprite>(Soldier.icon);
            levelTxt.text = Language.Trans("##1500", Soldier.t_level);
            count.text = Soldier.Count.ToString();
        }
    }

    public void OnClick()
    {
        CallBack?.Invoke();
    }
}
