/// <summary>
/// Prop subtype that adds a public read-only ushort hero field.
/// </summary>
public class PropHeroPiece : Prop
{
    public readonly ushort hero;
}
