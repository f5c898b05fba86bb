// Stand-in of the Unity engine written for this project: the project imports UnityEngine.Rendering
// but uses none of its types; this one enum of that namespace keeps the import valid.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
    }
}
