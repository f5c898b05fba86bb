/// <summary>
/// One file of a scene's load list: where it is, whether its assets stay cached, and whether it is
/// a sprite atlas to register under its file name.
/// </summary>
public class LoadUrlModel
{
    public string Url { get; private set; }
    public bool IsCacheAssets { get; private set; }
    public bool IsSpriteAtlasCache { get; private set; }

    /// <summary>
    /// The url's last segment without extension, e.g. "Atlas/Map/Map_Terrain.spriteatlas" gives
    /// "Map_Terrain".
    /// </summary>
    public string FileName
    {
        get { return System.IO.Path.GetFileNameWithoutExtension(Url); }
    }

    public LoadUrlModel(string url, bool isCacheAssets, bool isSpriteAtlasCache)
    {
        Url = url;
        IsCacheAssets = isCacheAssets;
        IsSpriteAtlasCache = isSpriteAtlasCache;
    }
}
