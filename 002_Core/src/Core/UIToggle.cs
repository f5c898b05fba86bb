using UnityEngine.UI;

namespace Core
{
    /// <summary>
    /// The framework's toggle component; the game refers to its toggles by this type.
    /// </summary>
    public class UIToggle : Toggle
    {
    }
}
