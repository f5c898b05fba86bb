/*
 * Statically batches the meshes under this object at start, then removes this component.
 */
using UnityEngine;

namespace Core
{
    public class StaticBatching :MonoBehaviour
    {
        void Start () {
            StaticBatchingUtility.Combine (gameObject);
            Destroy (this);
        }
    }
}
