/*
 * Window offering six gathering durations as mutually exclusive toggles. Awake finds the
 * background, toggle panel and buttons by child name. Start instantiates one toggle prefab per
 * duration, labels it and hooks it to ToggleChanged, then turns the first on. ToggleChanged keeps
 * a single selection by switching off the previously selected toggle.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MapTeamCollectionWindow : UIWindow
{
    /// <summary>
    /// Duration values for the toggle labels; the loop in Start runs exactly six times, so this
    /// array needs at least six entries.
    /// </summary>
    private int[] times = new int[6] { 5, 10, 30, 60, 180, 480 };

    private RectTransform content_Bg;
    private RectTransform toggle_Panel;
    private UIButton cancel_Btn;
    private UIButton ok_Btn;

    private UIToggle topToggle;
    private List<UIToggle> toggleList;
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        content_Bg = transform.Find("Content_Bg") as RectTransform;
        toggle_Panel = content_Bg.Find("Toggle_Panel") as RectTransform;
        cancel_Btn = content_Bg.Find("Cancel_Btn").GetComponent<UIButton>();
        ok_Btn = content_Bg.Find("Ok_Btn").GetComponent<UIButton>();
        toggleList = new List<UIToggle>();
    }
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < 6; i++)
        {
            RectTransform toggle = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/Gather_Toggle.prefab").transform as RectTransform;
            UIText uiText = toggle.Find("Toggle_Txt").GetComponent<UIText>();
            uiText.text = Language.Trans("##3020", times[i].ToString());
            toggle.SetParent(toggle_Panel, false);
            UIToggle uiToggle = toggle.GetComponent<UIToggle>();
            toggleList.Add(uiToggle);
            // Each lambda captures the uiToggle declared inside this iteration, so the handler
            // knows which toggle fired.
            uiToggle.onValueChanged.AddListener((isChange) => {
                ToggleChanged(isChange, uiToggle);
            });
        }
        // Turning the first toggle on raises ToggleChanged, which records it as topToggle.
        toggleList[0].isOn = true;
    }

    private void ToggleChanged(bool isChange, UIToggle toggle)
    {
        if (isChange)
        {
            if (topToggle == null)
            {
                topToggle = toggle;
            }
            else if (topToggle != toggle)
            {
                // Setting isOn to false here raises ToggleChanged with false, which the isChange
                // check ignores.
                topToggle.isOn = false;
                topToggle = toggle;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
