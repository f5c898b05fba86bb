using UnityEngine.UI;

namespace Core
{
    /// <summary>
    /// The framework's input field component; the game refers to its input fields by this type.
    /// </summary>
    public class UIInputField : InputField
    {
    }
}
