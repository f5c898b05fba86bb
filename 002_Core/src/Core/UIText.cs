using UnityEngine.UI;

namespace Core
{
    /// <summary>
    /// The framework's text component; the game refers to its labels by this type.
    /// </summary>
    public class UIText : Text
    {
    }
}
