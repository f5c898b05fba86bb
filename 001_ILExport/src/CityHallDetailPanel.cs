/*
 * Fills and dismisses the city hall details panel. ShowGameObject instantiates it behind its
 * siblings. Start blanks the parent's image and adds one CityHallDetailItem per upgrade condition.
 * Tapping the hollowed area slides the panel and its parent away, then closes the topmost window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;
using DG.Tweening;

/// <summary>
/// CityHallDetailPanel
/// </summary>
public class CityHallDetailPanel : MonoBehaviour
{
    [SerializeField]
    protected ScrollRect scrollView = null;

    void Start()
    {
        gameObject.transform.parent.GetComponent<Image>().sprite = ResourceManager.Instance.GetAsset<Sprite>("empty");

        InitCityHallDetailPanel();
    }

    private void InitCityHallDetailPanel()
    {
        Building building = Player.Instance.City.GetFuncBuilding(BuildingType.ShiZhengTing);
        List<Condition> list = building.GetCityHallAllCondittion();
        // Rows are numbered from 2, so condition i is shown as level i + 2: the first row reads 2
        // and the second 3. levelList[i] gives the same row's prosperity gain, so levelList needs
        // at least as many entries as list.
        int startIndex = 2;//从市政厅升级2级开始
        for (byte i = 0; i < list.Count; i++)//市政厅下一级升级加成
        {
            Condition condit = list[i];
            List<int> levelList = building.GetAllLevelProsperityIncrease();
            CityHallDetailItem.Create(scrollView.content, levelList[i], startIndex, condit.ParseCondition());
            startIndex += 1;
        }
    }

    /// <summary>
    /// Onclick_HollowedArea
    /// </summary>
    protected void Onclick_HollowedArea()
    {
        GameObject details = transform.parent.gameObject;
        // Tweens on both objects and their CanvasGroups are killed without completing, so the
        // slide-out starts from the current position. The window closes only when this panel's 0.4
        // s slide to y = -1000 finishes.
        details.transform.DOKill(false);
        details.transform.GetComponent<CanvasGroup>().DOKill(false);
        (details.transform as RectTransform).DOAnchorPos(new Vector2(0, 200), 0.4f);

        transform.DOKill(false);
        transform.GetComponent<CanvasGroup>().DOKill(false);
        (transform as RectTransform).DOAnchorPos(new Vector2(0, -1000), 0.4f).OnComplete(() => CloseWindow());
    }

    private void CloseWindow()
    {
        // Closes whichever window is topmost, using its key's Sid as the WINDOW_DEF. Nothing
        // happens if there is no window or it has no key.
        UIWindow uiWindow = UIManager.Instance.GetTopWindow();
        if (uiWindow != null && uiWindow.Key != null)
        {
            UIManager.Instance.CloseWindow((WINDOW_DEF)uiWindow.Key.Sid);
        }
    }

    /// <summary>
    /// ShowGameObject
    /// </summary>
    public static GameObject ShowGameObject(Transform transform)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/CityHall/CityHallDetailPanel.prefab");
        obj.transform.SetParent(transform, false);
        // The first sibling is drawn first, so the panel sits behind the other children of
        // transform.
        obj.transform.SetAsFirstSibling();
        return obj;
    }
}
