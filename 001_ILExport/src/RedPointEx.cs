/*
 * Attaches a red-point image to a UI object and places it relative to that object by two alignment
 * vectors. The image child is created only when the point is first enabled. SetAlgin and
 * UpdateRelative reposition it through RelativeRectEx, and the static Get helpers reuse an
 * existing component or add one.
 */
using UnityEngine;
using Core;


using UnityEngine.UI;

public class RedPointEx : MonoBehaviour
{
    [SerializeField]
    private Vector3 hAlign = new Vector3(1,0.5f,0);
    [SerializeField]
    private Vector3 vAlign = new Vector3(1, 0.5f, 0);

    [SerializeField]
    private UIImage pointImage = null;
    private string spriteName = "pb_RedPoint";

    /// <summary>
    /// Repositions only when either vector changed. Calls made before the image exists just store
    /// the values, which InitRedPoint uses later.
    /// </summary>
    public void SetAlgin(Vector3 hAlign, Vector3 vAlign)
    {
        bool flag = false;
        if (this.hAlign != hAlign)
        {
            this.hAlign = hAlign;
            flag = true;
        }
        if (this.vAlign != vAlign)
        {
            this.vAlign = vAlign;
            flag = true;
        }

        if (flag)
        {
            UpdateRelative();
        }
    }

    public void UpdateRelative()
    {
        if (pointImage != null)
        {
            RelativeRectEx.RelativeRect(pointImage.transform, transform, hAlign, vAlign);
        }
    }

    /// <summary>
    /// Enabling creates the image on demand, disabling never creates it, and reading returns false
    /// while no image exists.
    /// </summary>
    public bool EnablePoint
    {
        set
        {

            if (value == true)
            {
                if (pointImage == null)
                {
                    InitRedPoint();
                }
                pointImage.enabled = value;
            }
            else
            {
                if (pointImage != null)
                {
                    pointImage.enabled = value;
                }
            }

        }

        get
        {
            if (pointImage == null)
            {
                return false;
            }
            else
                return pointImage.enabled;
        }
    }

    /// <summary>
    /// The sprite is loaded by name through ResourceManager and sized natively, then the child is
    /// parented under this object with its local values kept and aligned with the stored vectors.
    /// </summary>
    private void InitRedPoint()
    {
        GameObject go = new GameObject();
        go.name = "Red_Point";
        go.AddComponent<RectTransform>();
        pointImage = go.AddComponent<UIImage>();
        pointImage.SetSpriteWithNativeSize(ResourceManager.Instance.GetAsset<Sprite>(spriteName));
        go.transform.SetParent(this.transform, false);
        RelativeRectEx.RelativeRect(pointImage.transform, transform, hAlign, vAlign);
    }


    public static RedPointEx Get(GameObject target)
    {
        RedPointEx comp = target.GetComponent<RedPointEx>() == null ? target.AddComponent<RedPointEx>() : target.GetComponent<RedPointEx>();
        return comp;
    }

    public static RedPointEx Get(GameObject target, Vector3 hAlign, Vector3 vAlign)
    {
        RedPointEx comp = target.GetComponent<RedPointEx>() == null ? target.AddComponent<RedPointEx>() : target.GetComponent<RedPointEx>();
        comp.SetAlgin(hAlign, vAlign);
        return comp;
    }

}
