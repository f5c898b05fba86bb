/*
 * Holds one numbered row of the help table. HelpWindow instantiates the row and calls CreteTxt
 * once per property column to add a cell.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Core;

/// <summary>
/// HelpItem
/// </summary>
public class HelpItem : MonoBehaviour
{
    [SerializeField]
    private GameObject txtObj = null;

    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// Clones the hidden txtObj template under this row and sets its width. It then writes either a
    /// building value description or, for EffectDes, the language entry keyed by "##" followed by
    /// txtString.
    /// </summary>
    public void CreteTxt(StatusPropertyType type, int txtString, int width)
    {
        GameObject go = Instantiate(txtObj);
        go.transform.SetParent(transform, false);
        go.SetActive(true);
        go.GetComponentInChildren<Text>().rectTransform.sizeDelta =
            new Vector2(width, go.GetComponent<RectTransform>().rect.height);
        if (type != StatusPropertyType.EffectDes)
        {
            go.GetComponent<Text>().text = StatusProperty.BuildingGetValueDescription(type, txtString);
        }
        else
        {
            go.GetComponent<Text>().text = Language.Trans("##" + txtString);
        }

    }
}
