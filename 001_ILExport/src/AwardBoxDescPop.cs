/*
 * Popup that shows a title and an award's icons laid out in rows of three, and removes itself on
 * any click. Show creates the popup from a prefab under the UI custom root and then fills it,
 * while Create alone returns it empty. Awake wires the close button to Close, and OnPointerClick
 * also calls Close, so either a button press or a click on the popup destroys the whole object.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.EventSystems;


public class AwardBoxDescPop : MonoBehaviour, IPointerClickHandler
{
    [Header("文本提示")]
    [SerializeField]
    protected UIText m_title = null;

    [Header("按钮")]
    [SerializeField]
    protected UIButton m_button = null;

    [Header("行-对象")]
    [SerializeField]
    protected GameObject m_line = null;
    [Header("行-对象")]
    [SerializeField]
    protected Transform m_content = null;

    private void Awake()
    {
        m_button.onClick.AddListener(Close);
    }

    private void UpdateDisplay(AwardData data, string title)
    {
        m_title.text = string.IsNullOrEmpty(title) ? Language.Trans("##8724") : title;

        List<IDataDisplayIcon> icons = data.GetAllAward();

        int index = 0;
        int line = 0;
        Transform t = null;
        foreach (IDataDisplayIcon icon in icons)
        {
            // A new row is cloned before items 0, 3, 6 and so on, so 7 icons give rows of 3, 3 and
            // 1. If the list is empty, no row is made.
            if (index % 3 == 0)
            {
                line++;
                t = Instantiate(m_line, m_content).transform;
                // Row n is put at child index n, which keeps the rows in creation order.
                t.SetSiblingIndex(line);
            }
            index++;
            AwardItem.Create(icon).transform.SetParent(t, false);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Close();
    }

    private void Close()
    {
        Destroy(gameObject);
    }

    public static AwardBoxDescPop Show(AwardData award, string title = null)
    {
        AwardBoxDescPop pop = Create();
        pop.UpdateDisplay(award, title);
        return pop;
    }

    public static AwardBoxDescPop Create()
    {
        return ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/Award/AwardBoxDescPop.prefab", UIManager.Instance.CustomRoot, false).GetComponent<AwardBoxDescPop>();
    }
}
