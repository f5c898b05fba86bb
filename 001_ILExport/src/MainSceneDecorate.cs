/*
 * Pins this object at a fixed offset from its parent rect's top-left corner, using the local
 * position captured in Awake and reapplied every frame.
 */
using Core;
using UnityEngine;

public class MainSceneDecorate : MonoBehaviour
{
    protected Vector3 originalPosition = Vector3.zero;

    protected void Awake()
    {
        originalPosition = transform.localPosition;
        Debug.LogFormat("originalPosition:{0}", originalPosition);
    }

    void Update ()
    {
       RectTransform tempParent = (RectTransform)transform.parent;

        if(tempParent != null)
        {
            // For example, with a parent width of 200 and pivot.x of 0.5, x becomes the original x
            // minus 100.
            transform.localPosition = new Vector3(originalPosition.x - tempParent.rect.width * tempParent.pivot.x,
                originalPosition.y + tempParent.rect.height * (1 - tempParent.pivot.y),
                originalPosition.z);

        }


	}
}
