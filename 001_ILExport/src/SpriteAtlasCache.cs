using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// 图集缓存
/// Atlases are registered by file name once a scene's load list has loaded them
/// (CloudLoadResourcesManager) and dropped when that list is released; sprites are taken from a
/// registered atlas by name.
/// </summary>
public class SpriteAtlasCache
{
    private static SpriteAtlasCache instance;

    public static SpriteAtlasCache Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SpriteAtlasCache();
            }
            return instance;
        }
    }

    private readonly Dictionary<string, SpriteAtlas> atlasDy = new Dictionary<string, SpriteAtlas>();

    /// <summary>
    /// 登记图集，图集名即文件名（如 Map_Terrain）
    /// </summary>
    public void AddAtlas(string atlasName)
    {
        SpriteAtlas atlas = ResourceManager.Instance.GetAsset<SpriteAtlas>(atlasName);
        if (atlas == null)
        {
            Debug.LogFormat("---atlas {0} is null ", atlasName);
            return;
        }
        atlasDy[atlasName] = atlas;
    }

    public void RemoveAtlas(string atlasName)
    {
        atlasDy.Remove(atlasName);
    }

    /// <summary>
    /// 从已登记的图集中取图片；图集未登记或没有这张图时返回 null
    /// </summary>
    public Sprite GetSprite(string spriteName, string atlasName)
    {
        SpriteAtlas atlas;
        if (!atlasDy.TryGetValue(atlasName, out atlas))
        {
            Debug.LogFormat("---atlas {0} is not loaded, sprite {1}", atlasName, spriteName);
            return null;
        }
        Sprite sprite = atlas.GetSprite(spriteName);
        if (sprite == null)
        {
            Debug.LogFormat("---sprite {0} is null ", spriteName);
        }
        return sprite;
    }
}
