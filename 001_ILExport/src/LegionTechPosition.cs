/*
 * Describes one position in the legion tech layout: its grid coordinates, the tech sid placed
 * there, and the child position sids parsed from a text field.
 */
using Core;

public class LegionTechPosition : BaseConfig<LegionTechPosition, LegionTechPositionFactory>
{
    protected readonly byte t_x;
    protected readonly byte t_y;
    protected readonly string t_childrenSid;
    protected ushort[] _childrenSids;
    protected readonly ushort t_techSid;

    public LegionTechPosition()
    {
        _childrenSids = null;
    }

    public byte X { get { return t_x; } }
    public byte Y { get { return t_y; } }
    public ushort[] Children { get { return _childrenSids; } }
    public ushort TechSid { get { return t_techSid; } }

    /// <summary>
    /// Children stays null when the source string is null or empty, so callers must check it.
    /// </summary>
    public override void Init()
    {
        if (!string.IsNullOrEmpty(t_childrenSid))
        {
            _childrenSids = ConfigUtils.ParseUShortArr(t_childrenSid);
        }
    }
}
