/// <summary>
/// 马厩
/// </summary>
public class HorseYardLocation : FunctionBuildingLocation
{
    public override void OpenWindow()
    {
        base.OpenWindow();
    }

    /// <summary>
    /// Left empty, so none of the base start-up runs for this building.
    /// </summary>
    protected override void Start()
    {
    }

    public override void OnClick()
    {
        // A click only shows a translated tip.
        TipsCoontrol.Show(Core.Language.Trans("##1472"), 24);
    }
}
