/*
 * Shows modal prompts built from a PromtInfo. Show instantiates the prefab under the prompt root,
 * stores the info and records the instance in a static list shared by all prompts. Layout waits
 * until Start, so it runs after Show has set Info, while Awake only wires the buttons. Either
 * button, or a tap on the panel when touchClose is set, removes the instance from the list, runs
 * the callback with OK or CANCEL and destroys it. The static helpers close, destroy or look up
 * prompts through that list, some of them without running callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class PromtInfo
{
    public string name;
    public string text;
    public Color color;           //文本颜色
    public TextAnchor alignment;  //文本对齐方式
    /// <summary>
    /// Bit 1 shows the confirm button and bit 2 the cancel button; the default 3 shows both and 0
    /// hides both.
    /// </summary>
    public int buttonStatus;
    public string confirmBtnName;       //确认按钮文字
    public string cancelBtnName;        //取消按钮文字
    public bool touchClose;              //是否允许点空白区域关闭
    public bool monopoly;               //独占 将清除所有之前的弹出窗
    public GameObject customInfo;   //自行组装的显示内容

    public PromptCallback callback = null; //回调函数

    public PromtInfo()
    {
        name = "default";
        text = "";
        color = Color.white;
        alignment = TextAnchor.MiddleCenter;
        buttonStatus = 3;
        confirmBtnName = "";
        cancelBtnName = "";
        touchClose = true;
        monopoly = false;
        customInfo = null;
        callback = null;
    }
}

public class PromptPop : MonoBehaviour
{
    /// <summary>
    /// Content up to these heights fits without enlarging the background: DefaultFreeHeight applies
    /// to text and to custom content with buttons, DefaultFreeComponent to custom content with
    /// buttonStatus 0.
    /// </summary>
    private const float DefaultFreeHeight = 100;
    private const float DefaultFreeComponent = 180;
    [SerializeField]
    private Image panel = null;
    [SerializeField]
    private Image background = null;
    [SerializeField]
    private Button cancelBtn = null;
    [SerializeField]
    private Button confirmBtn = null;
    [SerializeField]
    private Text infoTxt = null;


    public PromtInfo Info { private set; get; }

    void Awake()
    {
        cancelBtn.onClick.AddListener(CancelCallback);
        confirmBtn.onClick.AddListener(ConfirmCallback);
    }


    void Start()
    {
        UpdateDisplay();
    }

    void CancelCallback()
    {
        // The instance leaves the list before the callback runs, so a callback that calls
        // IsShowing, TryColose or Show no longer sees it.
        Instanlist.Remove(gameObject);
        if (Info.callback != null)
        {
            Info.callback(PromptResult.CANCEL);
        }
        Destroy(gameObject);
    }
    void ConfirmCallback()
    {
        Instanlist.Remove(gameObject);
        if (Info.callback != null)
        {
            Info.callback(PromptResult.OK);
        }
        Destroy(gameObject);
    }

    protected void UpdateDisplay()
    {
        // A panel tap goes through the same cancel path, so it reports CANCEL to the callback.
        if (Info.touchClose)
        {
            panel.gameObject.GetComponent<Clickable>().OnClick.AddListener(new UnityEngine.Events.UnityAction(CancelCallback));
        }

        if (Info.customInfo != null)
        {
            infoTxt.gameObject.SetActive(false);
            RectTransform rectTran = (RectTransform)Info.customInfo.transform;
            rectTran.SetParent(background.transform, false);
            // Sibling index 1 puts the content second among the background's children, drawn just
            // above the first.
            rectTran.SetSiblingIndex(1);
            float height = rectTran.rect.height;
            if (Info.buttonStatus == 0)
            {
                if (height >= DefaultFreeComponent)
                {
                    // With no buttons, content 250 tall grows the background by 70 and is pinned
                    // bottom-center 92 units up; shorter content is centered and raised 16.
                    background.rectTransform.sizeDelta = new Vector2(background.rectTransform.sizeDelta.x, background.rectTransform.sizeDelta.y + (height - DefaultFreeComponent));
                    rectTran.anchorMax = rectTran.anchorMin = rectTran.pivot = new Vector2(0.5f, 0);
                    rectTran.anchoredPosition = new Vector2(0, 92);
                }
                else
                {
                    rectTran.anchorMax = rectTran.anchorMin = rectTran.pivot = new Vector2(0.5f, 0.5f);
                    rectTran.anchoredPosition = new Vector2(0, 16);
                }
            }
            else
            {
                if (height >= DefaultFreeHeight)
                {
                    // With buttons the room is 100: content 250 tall grows the background by 150
                    // and sits 170 up from the bottom, leaving space for the buttons.
                    background.rectTransform.sizeDelta = new Vector2(background.rectTransform.sizeDelta.x, background.rectTransform.sizeDelta.y + (height - DefaultFreeHeight));
                    rectTran.anchorMax = rectTran.anchorMin = rectTran.pivot = new Vector2(0.5f, 0);
                    rectTran.anchoredPosition = new Vector2(0, 170);
                }
                else
                {
                    rectTran.anchorMax = rectTran.anchorMin = rectTran.pivot = new Vector2(0.5f, 0.5f);
                    rectTran.anchoredPosition = new Vector2(0, 54);
                }
            }
        }
        else if (Info.text != "")
        {
            infoTxt.text = Info.text;
            infoTxt.color = Info.color;
            infoTxt.alignment = Info.alignment;
            // A preferred height of 160 enlarges the background by 60 and the text box to 160;
            // text of 100 or less keeps the prefab size.
            float height = infoTxt.preferredHeight;
            if (height > DefaultFreeHeight)
            {
                background.rectTransform.sizeDelta = new Vector2(background.rectTransform.sizeDelta.x, background.rectTransform.sizeDelta.y + (height - DefaultFreeHeight));
                infoTxt.rectTransform.sizeDelta = new Vector2(infoTxt.rectTransform.sizeDelta.x, height);
            }
        }

        if ((Info.buttonStatus & 1) != 0)
        {
            if (Info.confirmBtnName != "")
            {
                confirmBtn.transform.Find("Text").GetComponent<Text>().text = Info.confirmBtnName;
            }
        }
        else
        {
            // Without bit 1 the confirm button is hidden and the cancel button moves to x 0, so a
            // single button sits centered; with buttonStatus 0 both are hidden.
            confirmBtn.gameObject.SetActive(false);
            RectTransform cRecT = (RectTransform)cancelBtn.transform;
            cRecT.anchoredPosition = new Vector2(0, cRecT.anchoredPosition.y);
        }

        if ((Info.buttonStatus & 2) != 0)
        {
            if (Info.cancelBtnName != "")
            {
                cancelBtn.transform.Find("Text").GetComponent<Text>().text = Info.cancelBtnName;
            }
        }
        else
        {
            cancelBtn.gameObject.SetActive(false);
            RectTransform cRecT = (RectTransform)confirmBtn.transform;
            cRecT.anchoredPosition = new Vector2(0, cRecT.anchoredPosition.y);
        }
    }

    protected void SetInfo(PromtInfo info)
    {
        Info = info;
    }

    #region 缓存列表处理
    /// <summary>
    /// Holds every shown prompt in show order; it is static, so all prompts share it.
    /// </summary>
    private static List<GameObject> Instanlist = new List<GameObject>();

    /// <summary>
    /// 关闭所有
    /// </summary>
    public static void CloseAll()
    {
        for (int i = Instanlist.Count - 1; i >= 0; i--)
        {
            // CancelCallback removes the entry, and a callback may remove further ones, so an
            // index past the end is skipped.
            if (i >= Instanlist.Count) continue;
            Instanlist[i].GetComponent<PromptPop>().CancelCallback();
        }
        Instanlist.Clear();
    }

    /// <summary>
    /// Destroys all prompts without invoking their callbacks, unlike CloseAll.
    /// </summary>
    public static void ClearAll()
    {
        for (int i = 0; i < Instanlist.Count; i++)
        {
            Destroy(Instanlist[i]);
        }
        Instanlist.Clear();
    }

    /// <summary>
    /// Only the first prompt with a matching name is removed and destroyed, and its callback is not
    /// run. Prompts that keep the default name all match "default".
    /// </summary>
    public static bool TryColose(string name)
    {
        int length = Instanlist.Count;
        for (int i = 0; i < length; i++)
        {
            GameObject pop = Instanlist[i];
            if (pop.GetComponent<PromptPop>().Info.name == name)
            {
                Instanlist.Remove(pop);
                Destroy(pop);
                return true;
            }
        }
        return false;
    }

    public static bool IsShowing(string name)
    {
        int length = Instanlist.Count;
        for (int i = 0; i < length; i++)
        {
            if (Instanlist[i].GetComponent<PromptPop>().Info.name == name)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    public static void Show(PromtInfo info)
    {
        // A monopoly prompt destroys all earlier prompts, without running their callbacks, before
        // it appears.
        if (info.monopoly)
        {
            ClearAll();
        }
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/PromptPop.prefab");
        go.transform.SetParent(UIManager.Instance.PromptRoot, false);
        // As last sibling, the new prompt draws above earlier ones under the same root.
        go.transform.SetAsLastSibling();
        go.GetComponent<PromptPop>().SetInfo(info);
        Instanlist.Add(go);
    }
}
