// Stand-in of the Unity engine written for this project:
// UnityEngine.Serialization.FormerlySerializedAsAttribute (marks a renamed serialized field).
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}
