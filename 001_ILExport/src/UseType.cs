/// <summary>
/// Values of Prop.useType: 0 cannot be used from the bag, 1 takes effect at once, 2 is a buff that
/// lasts (see the field's note) and so is used one at a time.
/// </summary>
public static class UseType
{
    public const byte Passive = 0;
    public const byte Simple = 2;
}
