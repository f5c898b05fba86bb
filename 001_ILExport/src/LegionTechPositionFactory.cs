/// <summary>
/// Runs Init on every loaded position entry once; the flag makes later calls return without parsing
/// again.
/// </summary>
public class LegionTechPositionFactory : Core.ConfigFactory<LegionTechPositionFactory>
{
    protected bool _isInited;

    public LegionTechPositionFactory()
    {
        _isInited = false;
    }
        
    public void Init()
    {
        if (_isInited)
            return;
            
        foreach(var item in GetAllSample().Values)
		{
			item.Init();
		}
        _isInited = true;
    }
}
