/*
 * One gold top-up entry. Assigning Data stores the model and runs UpdateData. That sets the icon,
 * the limit text chosen by Limit, the button price looked up in the player's PayGroup by PayId,
 * and the hot-sale badge, then calls UpdateState. UpdateState only recomputes the description and
 * whether the limit label is visible, so it can be rerun after the model changes without reloading
 * assets. The button click starts payment for the same PayId.
 */
using UnityEngine;
using Core;

public class PayItem : MonoBehaviour
{
    /// <summary>
    /// 充值货币
    /// </summary>
    [SerializeField] UIImage gold_Img = null;
    /// <summary>
    /// 货币说明
    /// </summary>
    [SerializeField] UIText explain_Txt = null;
    /// <summary>
    /// 限制说明
    /// </summary>
    [SerializeField] UIText limit_Text = null;
    [SerializeField] UIButton sure_Btn = null;
    /// <summary>
    /// Created on the first hot model and reused afterwards; it stays null for an item that was
    /// never hot.
    /// </summary>
    RectTransform isHotItem = null;
    ChargeGoldModel data;
    public ChargeGoldModel Data
    {
        get { return data; }
        set
        {
            data = value;
            UpdateData();
        }
    }
    void UpdateData()
    {
        //设置图片
        gold_Img.sprite = ResourceManager.Instance.GetAsset<Sprite>(data.Icon);
        // A Limit value outside these four cases leaves the previous text in place.
        switch (data.Limit)
        {
            case ChargeGoldModel.PayLimit.Normal:
                limit_Text.text = Language.Trans("##3184");
                break;
            case ChargeGoldModel.PayLimit.Day:
                limit_Text.text = Language.Trans("##3169");
                break;
            case ChargeGoldModel.PayLimit.Forever:
                limit_Text.text = Language.Trans("##3168");
                break;
            case ChargeGoldModel.PayLimit.Free:
                limit_Text.text = Language.Trans("##3170");
                break;
        }
        PayModel payModel = Player.Instance.PayGroup.GetModelById(data.PayId);
        sure_Btn.Text = payModel.Price;
        //是否是热卖物品
        if (data.IsHot)
        {
            // Instantiating only when null avoids stacking duplicate badges when Data is assigned
            // again.
            if (isHotItem == null)
            {
                GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/Pay/Gold/PayHotItem.prefab");
                isHotItem = obj.transform as RectTransform;
                isHotItem.SetParent(transform, false);
            }
            isHotItem.gameObject.SetActive(true);
        }
        else
        {
            // Uses the null-conditional operator because an item that was never hot has no badge
            // to hide.
            isHotItem?.gameObject.SetActive(false);
        }
        UpdateState();
    }

    public void UpdateState()
    {
        // The bonus counts only when State is on and Addedgold is positive. For example, Addedgold
        // 200 with State true passes "+200" as the second argument, while State false passes an
        // empty string.
        bool isActivity = data.State && data.Addedgold > 0;
        explain_Txt.text = Language.Trans("##8770", data.Gold.ToString("N0"), isActivity ? "+" + data.Addedgold.ToString("N0") : "");
        // Hidden only for Day or Forever limits with no active bonus; Normal and Free limits
        // always show the label.
        limit_Text.gameObject.SetActive(isActivity || (data.Limit != ChargeGoldModel.PayLimit.Day && data.Limit != ChargeGoldModel.PayLimit.Forever));
    }

    /// <summary>
    /// 付款
    /// </summary>
    public void SureOnClick()
    {
        Player.Instance.PayGroup.Pay(data.PayId);
    }
}
