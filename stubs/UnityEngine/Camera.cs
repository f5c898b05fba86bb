// Stand-in of the Unity engine written for this project: Camera, Canvas and CanvasGroup as state
// holders. A camera maps screen and world points one to one, and so does RectTransformUtility.
namespace UnityEngine
{
    public struct Ray
    {
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public RenderTexture targetTexture { get; set; }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        /// <summary>
        /// Gives an empty ray whatever the point; Unity's ray starts at the camera and goes through
        /// the screen point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray();
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? worldPoint : cam.WorldToScreenPoint(worldPoint);
        }
    }

    // A root canvas covers the screen.
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public bool pixelPerfect { get; set; }
        public int sortingOrder { get; set; }

        internal override void OnAdded()
        {
            if (transform.parent == null)
            {
                ((RectTransform)transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            }
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
