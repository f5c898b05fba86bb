/*
 * Rank type config with a translated name, a translated alternate name and an optional icon sprite
 * loaded by key.
 */
using UnityEngine;
using Core;
public class RankType : BaseConfig<RankType, RankTypeFactory>
{
    public string Name { get { return Language.Trans(string.Concat("##",t_name)); } }
    private readonly string t_name;
    public string PName { get { return Language.Trans(string.Concat("##", t_pName)); } }
    /// <summary>
    /// Looks the sprite up on every access; an empty or null key gives null.
    /// </summary>
    public Sprite Icon { get { return string.IsNullOrEmpty(t_icon) ? null : ResourceManager.Instance.GetAsset<Sprite>(t_icon); } }
    private readonly string t_icon;
    private readonly string t_pName;

    public override string ToString()
    {
        return string.Format("[{0},Sid = {1}, Name = {2}, Icon = {3}, PName = {4} ]", GetType(), Sid, Name, Icon, t_pName);
    }
}
