/*
 * Lazily created shared store of FrameModels by key, read by FrameAnimation.Play(string). Keys are
 * first-come: AddCache logs and returns false on a duplicate without replacing it, GetCache logs
 * and returns null for an unknown key, and Remove ignores missing keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrameCache
{
    private static FrameCache instance;
    private Dictionary<string, FrameModel> dictionary;

    public FrameCache()
    {
        dictionary = new Dictionary<string, FrameModel>();
    }

    public static FrameCache Instance
    {
        get
        {
            if(instance == null)
                instance = new FrameCache();
            return instance;
        }
    }

    public bool AddCache(string key, FrameModel model)
    {
        if (dictionary.ContainsKey(key))
        {
            Debug.LogFormat("FrameCache Key repetition, key is:{0} ", key);
            return false;
        }
        dictionary[key] = model;
        return true;
    }

    public FrameModel GetCache(string key)
    {
        if (dictionary.ContainsKey(key))
        {
            return dictionary[key];
        }
        else
        {
            Debug.LogFormat("FrameCache Key is null,key:{0} ", key);
            return null;
        }
    }

    public void Clear()
    {
        dictionary.Clear();
    }

    public void Remove(string key)
    {
        dictionary.Remove(key);
    }
}
