/// <summary>
/// Marks a class as open to hotfixes; being a Fixable tag, FixableFilter picks it up.
/// </summary>
public class HotfixAttribute : HotIL.Fixable
{
}
