/*
 * Defines a lady's clothing mode configs, whose comma-separated bone list is split once in
 * InitClone and handed out as copies. The factory class has no members of its own.
 */
using Core;
using System;

/// <summary>
/// NPC妹子模特配置
/// </summary>
public class LadyModeFacotry : ConfigFactory<LadyModeFacotry>
{

}

public class LadyMode : BaseConfig<LadyMode, LadyModeFacotry>
{
    public readonly ushort lady;
    public readonly string pic;
    public readonly string t_perfabPath;
    public readonly string t_clothesMaterialPath;
    protected readonly string t_clothesBones;
    protected string[] clothesBonesList = null;

    /// <summary>
    /// 服装索引
    /// </summary>
    public byte ClothesIndex { set; get; }

    public override void InitClone()
    {
        base.InitClone();

        clothesBonesList = t_clothesBones.Split(',');
    }

    /// <summary>
    /// 获得当前服装绑定方式
    /// </summary>
    /// <returns></returns>
    public string[] GetClothesBones()
    {
        // A copy is returned so callers cannot change the cached array; clothesBonesList is null
        // until InitClone runs, so calling this earlier throws.
        string[] list = new string[clothesBonesList.Length];
        clothesBonesList.CopyTo(list, 0);

        return list;
    }
}
