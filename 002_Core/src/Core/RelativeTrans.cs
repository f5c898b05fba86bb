using UnityEngine;

namespace Core
{
    /// <summary>
    /// Keeps its rect placed against target as set in the prefab (see RelativeCoord for the two
    /// axes); UpdateRelative places it again after target has moved or changed size.
    /// </summary>
    public class RelativeTrans : MonoBehaviour
    {
        [SerializeField]
        protected RectTransform target = null;
        [SerializeField]
        protected Vector3 horizontal = new Vector3(0.5f, 0.5f, 0);
        [SerializeField]
        protected Vector3 vertical = new Vector3(0.5f, 0.5f, 0);

        public void UpdateRelative()
        {
            transform.RelativeRect(target, horizontal, vertical);
        }
    }
}
