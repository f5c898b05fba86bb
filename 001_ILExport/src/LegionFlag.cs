/*
 * Describes one flag element loaded from config: its type is a frame, an emblem or a color, and it
 * has an image and a translated name. Its offset is parsed from the "x,y" text in t_offset only
 * when Init runs, so Offset reads as zero before that. LegionFlagFactory.Init is what calls Init
 * on each flag.
 */
using System;
using System.Globalization;
using Core;

///<summary>
///   <para>军团旗帜。</para>
///</summary>
public class LegionFlag : BaseConfig<LegionFlag, LegionFlagFactory>
{
    public enum ElementType
    {
        Frame,
        Emblem,
        Color,
    }

    protected readonly string t_name;

    protected readonly string t_image;

    /// <summary>
    /// Cast straight to ElementType, so 0 is Frame, 1 is Emblem and 2 is Color.
    /// </summary>
    protected readonly byte t_type;

    protected readonly string t_offset;

    /// <summary>
    /// Stays zero when t_offset is empty or cannot be parsed.
    /// </summary>
    protected UnityEngine.Vector2 _offset = UnityEngine.Vector2.zero;

    public string Name
    {
        get
        {
            return Language.Trans("##" + t_name);
        }
    }

    public string Image
    {
        get
        {
            return this.t_image;
        }
    }

    ///<summary>
    ///   <para>类型。</para>
    ///</summary>
    public ElementType Type
    {
        get
        {
            return (ElementType)this.t_type;
        }
    }

    ///<summary>
    ///   <para>偏移量。</para>
    ///</summary>
    public UnityEngine.Vector2 Offset
    {
        get
        {
            return this._offset;
        }
    }

    public override void Init()
    {
        base.Init();
        if (string.IsNullOrEmpty(this.t_offset))
            return;
        try
        {
            // Format is "x,y", e.g. "12.5,-3" gives (12.5, -3). Extra parts are ignored, and
            // float.Parse uses the invariant culture, so "." is the decimal separator on any device.
            string[] strArray = this.t_offset.Split(',');
            this._offset = new UnityEngine.Vector2(float.Parse(strArray[0], CultureInfo.InvariantCulture), float.Parse(strArray[1], CultureInfo.InvariantCulture));
        }
        catch (Exception ex)
        {
            // A single value such as "5" fails on strArray[1], and bad text fails in float.Parse.
            // The new Vector2 is built before it is assigned, so a failure leaves _offset
            // unchanged.
            UnityEngine.Debug.LogErrorFormat("Parse offset failure! error message:{0}", ex.ToString());
        }
    }
}
