using System.Collections.Generic;
using Core;
using LitJson;
using UnityEngine;

/// <summary>
/// 充值：充值表的充值项（按充值id），经商店（NativeSDKManager）购买，经服务端发放。
/// Nothing is granted here: Pay only asks the store; the store's answer (GooglePayBack) is sent to
/// the server, and the server's reply (NetPayGooglePay) grants. Answers the server has not yet
/// confirmed are kept in the player's local data and sent again after the next login
/// (PayResidual).
/// </summary>
public class PayGroup
{
    private const string ResidualKey = "PayResidual";

    private Dictionary<ushort, PayModel> models;

    public PayGroup()
    {
        models = BaseConfig<PayModel, PayModelFactory>.CreateEntities();
    }

    /// <summary>
    /// Null when the pay table has no such id.
    /// </summary>
    public PayModel GetModelById(ushort payId)
    {
        PayModel model;
        models.TryGetValue(payId, out model);
        return model;
    }

    /// <summary>
    /// 向商店发起购买，商店的回复经 NativeSDKManager 到 GooglePayBack
    /// </summary>
    public void Pay(ushort payId)
    {
        PayModel model = GetModelById(payId);
        if (model == null)
        {
            Debug.LogErrorFormat("PayGroup: no pay model {0}", payId);
            return;
        }
        NativeSDKManager.Instance.CallAndroid("GooglePay", (int)payId, model.Sku, Player.Instance.UserID.ToString());
    }

    /// <summary>
    /// 向商店查询各充值项的标价，回复经 NativeSDKManager 到 UpdateMoney
    /// </summary>
    public void RequestPayQuery()
    {
        JsonData skus = new JsonData();
        skus.SetJsonType(JsonType.Array);
        foreach (PayModel model in models.Values)
        {
            skus.Add(model.Sku);
        }
        NativeSDKManager.Instance.CallAndroid("GoogleQuery", skus.ToJson());
    }

    /// <summary>
    /// 商店标价：the store's product details as a JSON array of
    /// {"productId", "price", "price_amount_micros"}.
    /// </summary>
    public void UpdateMoney(string querys)
    {
        JsonData list = JsonMapper.ToObject(querys);
        for (int i = 0; i < list.Count; i++)
        {
            JsonData item = list[i];
            string sku = (string)item["productId"];
            decimal amount = decimal.Parse(item["price_amount_micros"].ToString()) / 1000000m;
            foreach (PayModel model in models.Values)
            {
                if (model.Sku == sku)
                {
                    model.UpdatePrice((string)item["price"], amount);
                }
            }
        }
    }

    /// <summary>
    /// 商店购买成功：the purchase is kept locally until the server has answered, then sent to the
    /// server for verification and delivery.
    /// </summary>
    public void GooglePayBack(ushort payId, string original, string signature)
    {
        JsonData residual = new JsonData();
        residual["payId"] = payId;
        residual["original"] = original;
        residual["signature"] = signature;
        JsonData residuals = GetResiduals();
        residuals.Add(residual);
        LocalUserData.Instance.SavePlayerData(ResidualKey, residuals);

        new NetPayGooglePay(payId, original, signature).Exec();
    }

    /// <summary>
    /// 补发：sends again the purchases the server has not answered yet.
    /// </summary>
    public void PayResidual()
    {
        JsonData residuals = GetResiduals();
        for (int i = 0; i < residuals.Count; i++)
        {
            JsonData residual = residuals[i];
            new NetPayGooglePay((ushort)(int)residual["payId"], (string)residual["original"], (string)residual["signature"]).Exec();
        }
    }

    /// <summary>
    /// The server has answered this purchase (delivered or refused): it is not sent again.
    /// </summary>
    public void RemoveResidual(string original)
    {
        JsonData residuals = GetResiduals();
        JsonData left = new JsonData();
        left.SetJsonType(JsonType.Array);
        for (int i = 0; i < residuals.Count; i++)
        {
            if ((string)residuals[i]["original"] != original)
            {
                left.Add(residuals[i]);
            }
        }
        LocalUserData.Instance.SavePlayerData(ResidualKey, left);
    }

    private JsonData GetResiduals()
    {
        JsonData residuals = LocalUserData.Instance.GetPlayerJsonData(ResidualKey);
        if (residuals == null)
        {
            residuals = new JsonData();
            residuals.SetJsonType(JsonType.Array);
        }
        return residuals;
    }
}
