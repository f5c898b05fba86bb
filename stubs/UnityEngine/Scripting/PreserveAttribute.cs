// Stand-in of the Unity engine written for this project: UnityEngine.Scripting.PreserveAttribute
// (code stripping does not happen here; the attribute only marks).
using System;

namespace UnityEngine.Scripting
{
    public class PreserveAttribute : Attribute
    {
    }
}
