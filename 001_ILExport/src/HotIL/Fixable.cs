using System;

namespace HotIL
{
    /// <summary>
    /// Tag that the class can be fixed.
    /// Inherit to tag subclass as fixable too.
    /// </summary>
    public class Fixable : Attribute
    {

    }
}
