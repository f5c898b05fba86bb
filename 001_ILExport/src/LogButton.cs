/*
 * A draggable debug button that opens the log window on a short tap. It goes fully opaque while
 * dragged and drops to 0.4 alpha on release. The press position recorded when a drag may begin
 * decides whether a release counts as a tap or as the end of a move. The static Open checks a
 * sequence of taps and, once it matches, sets the static Enbaled flag that SetActive requires
 * before the button may be shown or hidden.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;
using UnityEngine.EventSystems;

#pragma warning disable 0649

public class LogButton : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IInitializePotentialDragHandler, IPointerClickHandler
{

    [SerializeField]
    Image btn = null;

    [SerializeField]
    Text txt = null;

    protected bool dragging = false;
    protected Vector2 _dragStartPosition = Vector2.zero;
    public enum OpenKey : byte
    {
        Left = 0,
        Right
    }

    /// <summary>
    /// Static and shared by every instance; it stays false until Open matches the sequence, and
    /// SetActive does nothing while it is false.
    /// </summary>
    public static bool Enbaled = false;
    protected readonly static OpenKey[] KEY = new OpenKey[5];

    /// <summary>
    /// Corner taps collected by LogSwitcher: once the last KEY.Length taps match KEY, the button is
    /// enabled and shown. Older taps are dropped, so the list never holds more than KEY.Length.
    /// </summary>
    public static void Open(ref System.Collections.Generic.List<OpenKey> keys)
    {
        if (keys.Count > KEY.Length)
        {
            keys.RemoveRange(0, keys.Count - KEY.Length);
        }
        if (keys.Count < KEY.Length)
        {
            return;
        }
        for (int i = 0; i < KEY.Length; i++)
        {
            if (keys[i] != KEY[i])
            {
                return;
            }
        }
        keys.Clear();
        Enbaled = true;
        UIManager.Instance.ShowLogBtn();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left) return;
        // Only single-touch drags move the button, so a multi-finger gesture does not start
        // dragging.
        if (Input.touchCount > 1) return;
        dragging = true;
        Color c = btn.color;
        c.a = 1f;
        btn.color = c;
        c = txt.color;
        c.a = 1f;
        txt.color = c;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!dragging) return;

        Camera cam = UIManager.Instance.UICamera;
        // Both the current and the previous pointer positions go through the UI camera, so the
        // button follows the pointer in world units; z is dropped below so the button stays on its
        // plane.
        Vector3 delta = cam.ScreenToWorldPoint(eventData.position) - cam.ScreenToWorldPoint(eventData.position - eventData.delta);

        transform.position += new Vector3(delta.x, delta.y, 0f);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left) return;
        // 根据移动的距离的平方判定是否移动过（尽量使用平方，因为会有开方运算）
        if ((eventData.position - _dragStartPosition).sqrMagnitude < 1800)
        {
            LogUI.Show();
        }
    }

    public void SetActive(bool b)
    {
        if (Enbaled) gameObject.SetActive(b);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left) return;
        if (Input.touchCount > 1) return;
        dragging = false;
        Color c = btn.color;
        c.a = 0.4f;
        btn.color = c;
        c = txt.color;
        c.a = 0.4f;
        txt.color = c;
    }
    public void OnInitializePotentialDrag(PointerEventData eventData)
    {
        // Called on press before any drag starts, so it holds where the pointer went down for
        // OnPointerClick to measure against.
        _dragStartPosition = eventData.position;
    }
}
