using System.Collections.Generic;
using UnityEngine;

public class HomeBuildingsDepthSort : MonoBehaviour
{
    protected void Start()
    {
        var c = transform.childCount;
        var l = new List<Transform>(c);
        for (int i = 0; i < c; i++)
            l.Add(transform.GetChild(i));
        // Sorts children by descending local z; the difference is truncated to int, so children
        // less than one unit apart compare as equal.
        l.Sort((a, b) => (int)(b.localPosition.z - a.localPosition.z));
        for (int i = 0; i < c; i++)
            l[i].SetSiblingIndex(i);
    }
}
