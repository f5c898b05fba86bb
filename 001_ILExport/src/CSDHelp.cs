/*
 * Help config entry whose sub-description, title and content properties each add "##" before the
 * stored key and translate it through Language.Trans on every read.
 */
using UnityEngine;
using Core;
public class CSDHelp : BaseConfig<CSDHelp, CSDHelpFactory>
{
    public string m_subDesc { get { return Language.Trans(string.Concat("##",t_subDesc)); } }
    protected readonly string t_subDesc;
    public string m_title { get { return Language.Trans(string.Concat("##",t_title)); } }
    protected readonly string t_title;
    public string m_content { get { return Language.Trans(string.Concat("##",t_content)); } }
    protected string t_content;
}
