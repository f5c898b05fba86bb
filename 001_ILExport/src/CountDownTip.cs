/*
 * Shows a hint popup with a message and a start button that stays gray and unclickable during a
 * five-second countdown. Show instantiates the prefab under the hint root and stores the text,
 * callback and colour flag. Awake wires the buttons, and Start renders the text and counts the
 * label down each second, unlocking the button at zero. Pressing start runs the callback and then
 * destroys the popup; back only destroys it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class CountDownTip : TimerComponent
{
    [SerializeField] UIButton backButton = null;
    [SerializeField] UIButton start = null;
    [SerializeField] Text content_Text = null;

    private const byte WAIT_TIME = 5;

    private byte time;

    private int time_handler;

    private string contentStr;
    private Action action;

    private bool isRed;

    private void Awake()
    {
        backButton.onClick.AddListener(Close);
        start.onClick.AddListener(OnClickStartGame);
        start.SetGray(true, true);
        start.GetComponent<UIImage>().raycastTarget = false;
        time = WAIT_TIME;
    }

    private void Start()
    {
        UpdateInfo();
        start.Text = WAIT_TIME.ToString();
        time_handler = UpdateTime(1f, (float temp) =>
        {
            time--;
            start.Text = time.ToString();
            // Stopping the timer at zero keeps the byte from wrapping to 255 on the next tick.
            if (time <= 0)
            {
                StopTime(time_handler);
                start.SetGray(false, true);
                start.GetComponent<UIImage>().raycastTarget = true;
                start.Text = Language.Trans("##3029");
            }
        }, true);
    }

    void UpdateInfo()
    {
        content_Text.text = contentStr;
        if (isRed)
        {
            content_Text.color = ColorCC.RED;
        }
    }

    void OnClickStartGame()
    {
        action?.Invoke();
        Close();
    }

    void Close()
    {
        Destroy(gameObject);
    }

    public static void Show(string text, Action action = null, bool isRed = false)
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/CountDownTip.prefab");
        var countDown = go.GetComponent<CountDownTip>();
        countDown.transform.SetParent(UIManager.Instance.HintRoot, false);
        // Start runs after Instantiate has returned, so it sees these values.
        countDown.contentStr = text;
        countDown.action = action;
        countDown.isRed = isRed;
    }
}
