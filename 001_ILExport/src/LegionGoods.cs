/*
 * Extends Goods decoding with one trailing byte; the item is post-limited only when that byte
 * equals 1.
 */
using Core;

using System.Runtime.CompilerServices;

public class LegionGoods : Goods
{
    public LegionGoods()
    {
    }

    public bool IsPostLimit { get { return _isPostLimit; } }

    protected bool _isPostLimit;

    public LegionGoods BytesRead(ByteArray data)
    {
        base.BytesRead(data);
        _isPostLimit = data.ReadUInt8() == 1;
        return this;
    }
}
