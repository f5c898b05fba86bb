/*
 * A server list window whose only behaviour is closing when the back button is pressed.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Core;

public class ServerListWindow : UIWindow
{
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    void Start()
    {
    }

    void Update()
    {

    }
}
