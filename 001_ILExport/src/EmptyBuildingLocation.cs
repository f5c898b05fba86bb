/// <summary>
/// Clicking only raises the stored click callback, if one is set.
/// </summary>
public class EmptyBuildingLocation : UpgradableBuildingAppearance
{
    public override void HandleClick()
    {
        _onClick?.Invoke();
    }
}
