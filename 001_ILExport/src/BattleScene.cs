/*
 * Scene component that only forwards Awake to the UIScene base and has an empty Start.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class BattleScene : UIScene
{
    protected override void Awake()
    {
        base.Awake();
    }

    void Start()
    {
    }
}
