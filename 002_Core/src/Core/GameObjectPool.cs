using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of one template, reused: Put deactivates a copy and keeps it under the pool's object;
/// Get hands back an active one, making a new copy when none is kept.
/// </summary>
public class GameObjectPool : MonoBehaviour
{
    protected GameObject _template;
    protected readonly Stack<GameObject> _free = new Stack<GameObject>();

    internal GameObject Template
    {
        set { _template = value; }
    }

    public GameObject Get()
    {
        while (_free.Count > 0)
        {
            GameObject go = _free.Pop();
            // A kept copy destroyed with its new parent is skipped.
            if (go != null)
            {
                go.SetActive(true);
                return go;
            }
        }
        GameObject copy = Instantiate(_template, transform, false);
        copy.SetActive(true);
        return copy;
    }

    public void Put(GameObject go)
    {
        go.SetActive(false);
        go.transform.SetParent(transform, false);
        _free.Push(go);
    }
}
