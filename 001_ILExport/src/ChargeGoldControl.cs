/*
 * Holds the charge-gold seat models built from config in the constructor and sets their open flags
 * by pay id. Flags arrive either in bulk from a server byte stream or one at a time, and single
 * updates notify listeners.
 */
using Core;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 点金活动
/// </summary>
public class ChargeGoldControl
{
    /// <summary>
    /// 点金座位数据集
    /// </summary>
    private List<ChargeGoldModel> models;

    /// <summary>
    /// 构造方法
    /// </summary>
    public ChargeGoldControl()
    {
        var dict = BaseConfig<ChargeGoldModel, ChargeGoldFactory>.CreateEntities();
        models = dict.Values.ToList();
    }

    /// <summary>
    /// 点金数据初始化
    /// </summary>
    /// <param name="data"></param>
    public void ReadByte(ByteArray data)
    {
        // Payload is a UInt16 count followed by that many (UInt16 payId, bool isOpen) pairs; an
        // unknown payId is still read, so the following pairs stay aligned.
        ushort length = data.ReadUInt16();
        for (int i = 0; i < length; i++)
        {
            ushort payId = data.ReadUInt16();
            bool isOpen = data.ReadBoolean();
            ChargeGoldModel model = GetGoldModelByPayId(payId);
            if (model != null)
            {
                model.UpdateState(isOpen);
            }
        }
    }

    /// <summary>
    /// 更新点金座位状态
    /// </summary>
    /// <param name="payId"></param>
    /// <param name="isOpen"></param>
    public void UpdateState(ushort payId, bool isOpen)
    {
        ChargeGoldModel model = GetGoldModelByPayId(payId);
        if (model != null)
        {
            model.UpdateState(isOpen);
        }
        // Sent even when no model matches payId, and only here, not after ReadByte.
        CMDCenter.DispatchCmd("Pay_GoldUpdate");
    }

    /// <summary>
    /// 根据 payId 获取点金座位数据
    /// </summary>
    /// <param name="payId"></param>
    /// <returns></returns>
    private ChargeGoldModel GetGoldModelByPayId(ushort payId)
    {
        // Linear scan that returns the first model with that PayId, or null when none matches.
        for (int i = 0; i < this.models.Count; i++)
        {
            if (models[i].PayId == payId)
            {
                return models[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 获取点金座位数据集
    /// </summary>
    public List<ChargeGoldModel> Models
    {
        get
        {
            return this.models;
        }
    }
}
