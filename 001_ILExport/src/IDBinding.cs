/*
 * Config entry with an untranslated icon key, a translated name, and a platform id that is filled
 * at runtime from a byte stream or by direct assignment.
 */
using UnityEngine;
using Core;

public class IDBinding : BaseConfig<IDBinding, IDBindingFactory>
{
    /// <summary>
    /// Stays empty until ReadByte or SetPlatformId runs.
    /// </summary>
    private string platformId = string.Empty;

    public string m_icon
    {
        get
        {
            // Returned as stored, without the translation m_name applies.
            return t_icon;
        }
    }

    protected readonly string t_icon;
    protected readonly string t_name;

    public void ReadByte(ByteArray data)
    {
        platformId = data.ReadUTF8();
    }

    public void SetPlatformId(string platformId)
    {
        this.platformId = platformId;
    }

    public string m_name { get { return Language.Trans(string.Concat("##",t_name)); } }

    public string PlatformId
    {
        get
        {
            return platformId;
        }
    }
}
