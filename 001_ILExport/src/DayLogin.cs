/// <summary>
/// An activity type that adds nothing to ActivityType.
/// </summary>
public class DayLogin : ActivityType
{
}
