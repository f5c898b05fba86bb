/*
 * A window holding a scroll view and a cue text reference; its only behaviour is closing on the
 * back button.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class ShieldCheckWindow : UIWindow
{
    [SerializeField] private ScrollRect scrollView = null;
    [SerializeField] private Text TextCue = null;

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
