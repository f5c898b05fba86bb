/*
 * Reads integer lists from configuration keyed by the CommonCfgType enum, through overloads that
 * cast the enum to the ushort id the base class expects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Core;
//编写数据类时请带上 public class，并用中文注释，给类和变量添加上summary。

// for文 请使用--i
// if条件尽量亲切

public class CommonConfigFactory : ConfigFactory<CommonConfigFactory>
{
}

public class CommonConfig : BaseConfig<CommonConfig, CommonConfigFactory>
{
    protected readonly int[] datas;
    public readonly string subDatas;

    public int[] Datas
    {
        get {
            // Hands out a copy, so changes made by callers do not reach the configured array.
            int[] configs = new int[datas.Length];
            datas.CopyTo (configs, 0);
            return configs;
        }
    }
    
    public int GetRandomData()
    {
        // Random.Range with ints excludes the upper bound, so any index from 0 to Length - 1 can
        // be chosen. An empty array has no valid index.
        return datas[UnityEngine.Random.Range(0, datas.Length)];
    }

    /// <summary>
    /// new hides the base static member, and the enum value is cast straight to the ushort id.
    /// </summary>
    public new static CommonConfig CreateEntity(CommonCfgType cfgType)
    {
        return BaseConfig<CommonConfig, CommonConfigFactory>.CreateEntity((ushort)cfgType);
    }

    public static CommonConfig CreateEntity<T>(CommonCfgType cfgType) where T : CommonConfig
    {
        return (CommonConfig)BaseConfig<CommonConfig, CommonConfigFactory>.CreateEntity<T>((ushort)cfgType);
    }

    public new static CommonConfig GetConfig(CommonCfgType cfgType)
    {
        return BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig((ushort)cfgType);
    }
}
