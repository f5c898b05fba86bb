/*
 * Reorders this object's children once at start so that their sibling order follows local z.
 */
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
        // Sorts children by descending local z.
        l.Sort((a, b) => b.localPosition.z.CompareTo(a.localPosition.z));
        // The children were copied first because SetSiblingIndex reorders them; z values 5, 2, 9
        // end up in the order 9, 5, 2.
        for (int i = 0; i < c; i++)
            l[i].SetSiblingIndex(i);
    }
}
