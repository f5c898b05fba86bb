// Stand-in of the Unity engine written for this project: physics types. There is no physics world:
// a raycast hits nothing.
namespace UnityEngine
{
    /// <summary>
    /// A RaycastHit's transform has no setter and is always null here, unlike a real Unity hit.
    /// </summary>
    public struct LayerMask
    {
        int m_Mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Transform transform { get; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public class Collider : Component
    {
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision
    {
    }

    public class Collision2D
    {
    }
}
