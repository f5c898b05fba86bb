/*
 * Caches sprites fetched by name from Unity SpriteAtlas objects chosen by SpriteAtlasEnum. Each
 * found name is taken from its atlas once and then served from the dictionary.
 */
using System.Collections.Generic;
using HotIL.Generated;
using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// 地图图片缓存
/// </summary>
public class MapSpritePool
{
    private readonly Dictionary<string,Sprite> spriteDy;
    private Dictionary<SpriteAtlasEnum, SpriteAtlas> atlasDy;

    public MapSpritePool()
    {
        spriteDy=new Dictionary<string, Sprite>();
        if (__c_fix_ctor__ != null) FixerEx.__FixFunction_4__((HotIL.Fixer) __c_fix_ctor__, this);
    }
    private static object __c_fix_ctor__;

    public Sprite GetSprite(string name, SpriteAtlasEnum type = SpriteAtlasEnum.Map_Terrain)
    {
        if (__fix_GetSprite__ != null) return (UnityEngine.Sprite) FixerEx.__FixFunction_227__((HotIL.Fixer) __fix_GetSprite__, this, name, type);
        // The cache is keyed by name alone, so a name cached from one atlas is returned for any
        // later type argument.
        if (spriteDy.ContainsKey(name))
        {
            return spriteDy[name];
        }
        Sprite sprite = atlasDy[type].GetSprite(name);

        // A missing sprite is logged and not cached, so every later call with that name asks the
        // atlas again.
        if (sprite == null)
        {
            Debug.LogFormat("---sprite {0} is null ", name);
            return null;
        }
        
        spriteDy.Add(name, sprite);
        return sprite;
    }
    private static object __fix_GetSprite__;

    /// <summary>
    /// Selects the atlas in GetSprite; Map_Terrain is the default.
    /// </summary>
    public enum SpriteAtlasEnum
    {
        Map_Terrain,
        SpecialNpc,
        March_Ani
    }
}
