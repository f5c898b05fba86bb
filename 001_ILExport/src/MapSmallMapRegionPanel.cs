/*
 * Toggles a panel of region labels, fading the labels in one after another each time it is shown.
 * Awake gives every label a translated text built from a pair of consecutive numbers. ChangeActive
 * switches between Show and Hide based on the isShow flag, which IsShow exposes. Create
 * instantiates the panel prefab synchronously and returns its component.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Core;

public class MapSmallMapRegionPanel : MonoBehaviour
{
    [SerializeField]
    private List<MapSmallMapRegionItem> regionItemList = null;

    public bool IsShow { get { return isShow; } }
    private Sequence sequence;
    private bool isShow;

    private void Awake()
    {
        int index = 1;
        for (int i = 0; i < regionItemList.Count; i++)
        {
            // Item i gets the arguments i+1 and i+2, so the first item receives 1 and 2 and the
            // second receives 2 and 3.
            regionItemList[i].Text = Language.Trans("##3163", index, index + 1);
            index++;
        }
    }

    public void ChangeActive()
    {
        if (!isShow)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    void Show()
    {
        if(sequence != null)
        {
            // Killing a sequence that is still running stops an earlier Show's callbacks from
            // fading items after this restart.
            sequence.Kill();
            sequence = null;
        }
        sequence = DOTween.Sequence();
        for (int i = 0; i < regionItemList.Count; i++)
        {
            var canvasGroup = regionItemList[i].GetComponent<CanvasGroup>();
            // Alpha drops to 0 at once, and each callback fades its item to 1 over 0.5 s. With
            // three items, the fades start at 0, 0.2 and 0.4 s.
            canvasGroup.alpha = 0;
            sequence.AppendCallback(() =>
            {
                canvasGroup.DOFade(1f, 0.5f);
            });
            sequence.AppendInterval(0.2f);
        }
        // Once every fade has started, the final callback clears the reference.
        sequence.AppendCallback(()=> { 
            sequence=null;
        });
        gameObject.SetActive(true);
        isShow = true;
    }

    void Hide()
    {
        gameObject.SetActive(false);
        isShow = false;
    }

    public static MapSmallMapRegionPanel Create()
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapSmallMapRegion_Panel.prefab");
        var panel = go.GetComponent<MapSmallMapRegionPanel>();
        return panel;
    }
}
