/*
 * Wood, iron and silver amounts, read as three Int32 values in that order.
 */
using Core;

public class ResourcesValue
{
    private int wood;
    private int iron;
    private int silver;

    public int Wood { get { return wood; } }
    public int Iron { get { return iron; } }
    public int Silver { get { return silver; } }

    public ResourcesValue(ByteArray data)
    {
        ReadByte(data);
    }

    public void ReadByte(ByteArray data)
    {
        wood = data.ReadInt32();
        iron = data.ReadInt32();
        silver = data.ReadInt32();
    }

    public int GetOnlyValue()
    {
        // Returns the first positive amount in wood, iron, silver order, e.g. 0, 50, 30 gives 50,
        // and 0 when none is positive.
        if (wood > 0)
            return wood;
        else if (iron > 0)
            return iron;
        else if (silver > 0)
            return silver;
        else
            return 0;
    }
}
