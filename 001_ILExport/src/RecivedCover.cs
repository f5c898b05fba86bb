/*
 * Overlay whose visibility is the active flag of its GameObject and whose inner point is placed by
 * an anchored-position offset. Create instantiates it under a parent, applies the offset and
 * anchors it to the parent's bottom-left corner.
 */
using UnityEngine;
using Core;

public class RecivedCover : MonoBehaviour
{
    [SerializeField]
    protected RectTransform m_point = null;
    [SerializeField]
    protected Vector2 _offset = Vector2.zero;
    public bool Show
    {
        get
        {
            return gameObject.activeSelf;
        }

        set
        {
            gameObject.SetActive(value);
        }
    }

    public Vector2 Offset
    {
        get
        {
            return _offset;
        }

        set
        {
            _offset = value;
            // Moves m_point at once, so the stored offset and the displayed position stay in step.
            m_point.anchoredPosition = value;
        }
    }

    public static RecivedCover Create(Transform parent, Vector2 offset = default(Vector2))
    {
        var result = ResourceManager.Instance.InstantiateSync<GameObject>("", parent).GetComponent<RecivedCover>();
        result.Offset = offset;
        var trans = result.transform as RectTransform;
        trans.anchorMax = Vector2.zero;
        trans.anchorMin = Vector2.zero;
        return result;
    }
}
