using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pools by name, under one object that outlives scene loads.
/// </summary>
public class GameObjectPoolManager
{
    private static GameObjectPoolManager _instance;

    public static GameObjectPoolManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObjectPoolManager();
            }
            return _instance;
        }
    }

    protected readonly Dictionary<string, GameObjectPool> _pools = new Dictionary<string, GameObjectPool>();
    protected Transform _root;

    /// <summary>
    /// The pool of this name, or null when there is none.
    /// </summary>
    public GameObjectPool GetPool(string name)
    {
        GameObjectPool pool;
        return _pools.TryGetValue(name, out pool) && pool != null ? pool : null;
    }

    public GameObjectPool CreatePool(string name, GameObject template)
    {
        if (_root == null)
        {
            GameObject root = new GameObject(typeof(GameObjectPoolManager).Name);
            Object.DontDestroyOnLoad(root);
            _root = root.transform;
        }

        GameObject go = new GameObject(name);
        go.transform.SetParent(_root, false);
        GameObjectPool pool = go.AddComponent<GameObjectPool>();
        pool.Template = template;
        _pools[name] = pool;
        return pool;
    }
}
