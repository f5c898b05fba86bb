/*
 * Plays a cloud transition and then runs a callback. Create instantiates the prefab and fixes the
 * direction with isOpen. Run places the two large clouds at their start positions and plays the
 * animation. When isOpen is false, the clouds spread apart over 2 seconds while a small cloud
 * slides and fades. When it is true, they close together over 0.5 seconds. Nothing here clears
 * isRun, so only the first Run on an instance animates.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class UIYunScript : TimerComponent {
    private const string Load_URL = "Atlas/Yun/Yun.png";
    [SerializeField]
    private UIImage leftYun = null;
    [SerializeField]
    private UIImage rightYun = null;
    [SerializeField]
    private UIImage samllYun = null;
    /// <summary>
    /// Set by Create. True plays YunClose, which moves the clouds from the open positions to the
    /// closed ones. False plays YunOpen.
    /// </summary>
    [SerializeField]
    private bool isOpen = false;

    /// <summary>
    /// The open and closed positions are mirror images. Each large cloud moves along a diagonal,
    /// for example the left one from (-300, 303) to (-1200, 1103).
    /// </summary>
    Vector2 open_left = new Vector2(-1200, 1103);
    Vector2 open_right = new Vector2(1200, -1103);
    Vector2 close_left = new Vector2(-300, 303);
    Vector2 close_right = new Vector2(300, -303);

    private Action backAction;

    private void Awake() {
    }

    private void Start() {
    }

    void Update() {
    }
    private bool isRun = false;



    /// <summary>
    /// A second call while isRun is set skips the animation and runs the new action at once. A null
    /// action is simply ignored.
    /// </summary>
    public void Run(Action action) {
        if (isRun) {
            Debug.Log("Yun is Runing");
            if (action == null) {
            } else {
                action();
            }
            return;
        } else {
            isRun = true;
            backAction = action;
            if (isOpen) {
                leftYun.rectTransform.anchoredPosition = open_left;
                rightYun.rectTransform.anchoredPosition = open_right;
            } else {
                leftYun.rectTransform.anchoredPosition = close_left;
                rightYun.rectTransform.anchoredPosition = close_right;
            }

            Play();
        }
    }
    /// <summary>
    /// 播放
    /// </summary>
    private void Play() {
        if (isOpen) {
            YunClose();
        } else {
            YunOpen();
        }
    }
    /// <summary>
    /// 云层收缩
    /// </summary>
    private void YunOpen() {

        leftYun.rectTransform.anchoredPosition = close_left;
        rightYun.rectTransform.anchoredPosition = close_right;

        samllYun.gameObject.SetActive(true);

        leftYun.rectTransform.DOAnchorPos(open_left, 2, false);
        rightYun.rectTransform.DOAnchorPos(open_right, 2, false);

        // The small cloud starts at 0.2 seconds and moves and fades for 2 seconds. The callback
        // fires at about 2.2 seconds, once both the small cloud and the 2-second cloud moves have
        // ended.
        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(0.2f);
        sequence.AppendCallback(() => {
            {
                samllYun.rectTransform.DOAnchorPos(new Vector2(400, 0), 2, false);

                var t = samllYun.gameObject.GetComponent<UIImage>();
                // Keeps the RGB values and tweens only the alpha to 0.
                t.DOColor(new Color(t.color.r, t.color.g, t.color.b, 0), 2);
            }
        });
        sequence.AppendInterval(2);
        sequence.AppendCallback(() => {
            backAction?.Invoke();
        });
    }
    /// <summary>
    /// 云层扩散
    /// </summary>
    private void YunClose() {
        leftYun.rectTransform.anchoredPosition = open_left;
        rightYun.rectTransform.anchoredPosition = open_right;

        samllYun.gameObject.SetActive(false);

        leftYun.rectTransform.DOAnchorPos(close_left, 0.5f, false);
        rightYun.rectTransform.DOAnchorPos(close_right, 0.5f, false);

        // The 0.6-second wait lets the 0.5-second closing moves finish before backAction runs.
        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(0.6f);
        sequence.AppendCallback(() => {
            backAction?.Invoke();
        });
    }

    /// <summary>
    /// The prefab is loaded synchronously. isOpen is set here, before Run, because Run reads it to
    /// pick the start positions.
    /// </summary>
    public static UIYunScript Create(bool isOpen) {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Battle/YunObject.prefab");
        UIYunScript ret = obj.GetComponent<UIYunScript>();
        ret.isOpen = isOpen;
        return ret;
    }
    protected override void OnDestroy() {
        base.OnDestroy();
    }
}
