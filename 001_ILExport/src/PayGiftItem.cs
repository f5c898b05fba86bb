/*
 * Displays one reward of a gift pack. Assigning Award pushes the reward into the icon and writes
 * its name and count into the two texts. Create instantiates the item prefab synchronously and
 * returns its component.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 礼包物品控件
/// </summary>
public class PayGiftItem : MonoBehaviour
{
    #region UI和参数

    [SerializeField]
    UIImage background = null;
    [SerializeField]
    private AwardIcon icon = null;
    [SerializeField]
    private UIText priceDesc = null;
    [SerializeField]
    private UIText countDesc = null;
    [SerializeField]
    GameObject effect = null;

    /// <summary>
    /// Stores the background's material from Awake.
    /// </summary>
    Material defaultMat = null;

    /// <summary>
    /// 礼物对象
    /// </summary>
    private IDataDisplayIcon award;
    /// <summary>
    /// 礼物对象
    /// </summary>
    public IDataDisplayIcon Award
    {
        get
        {
            return award;
        }
        set
        {
            award = value;
            // Every assignment refreshes the display. A null award leaves the previous icon and
            // texts in place.
            UpdateDisplay();
        }
    }
    /// <summary>
    /// 是否显示稀有特效
    /// </summary>
    public bool ShowEffect
    {
        get
        {
            return effect.activeSelf;
        }
        set
        {
        }
    }
    #endregion

    private void Awake()
    {
        defaultMat = background.material;
    }
    /// <summary>
    /// 更新显示
    /// </summary>
    void UpdateDisplay()
    {
        if (award != null)
        {
            icon.Award = award;
            priceDesc.text = award.GetName();
            countDesc.text = award.GetCount().ToString();
        }
    }
    public static PayGiftItem Create()
    {
        PayGiftItem item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/Pay/Gift/PayGiftItem.prefab")
            .GetComponent<PayGiftItem>();
        return item;
    }
}
