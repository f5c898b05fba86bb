/*
 * Collects the SoldierAnimation components on this object and its active children, once in Awake.
 */
using UnityEngine;

public class PatrolTeam : MonoBehaviour
{
    protected SoldierAnimation[] _memberList;

    protected void Awake()
    {
        _memberList = GetComponentsInChildren<SoldierAnimation>();
    }
}
