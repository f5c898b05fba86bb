/*
 * Push notification config with translated title and content and a type turned into a single-bit
 * flag.
 */
using UnityEngine;
using Core;
public class PushInfo : BaseConfig<PushInfo, PushInfoFactory>
{
    public string m_title { get { return Language.Trans(string.Concat("##",t_title)); } }
    protected readonly string t_title;
    /// <summary>
    /// Shifts 1 by the stored type, e.g. 3 gives 8; C# masks an int shift count to its low five
    /// bits.
    /// </summary>
    public int m_type { get { return (1 << t_type); } }
    protected readonly int t_type;
    public string m_content { get { return Language.Trans(string.Concat("##",t_content)); } }
    protected readonly string t_content;
}
