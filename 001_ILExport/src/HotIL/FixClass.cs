/*
 * Class attribute naming a host type; its arguments are read from metadata.
 */
using System;

namespace HotIL
{
    [AttributeUsage(AttributeTargets.Class)]
    public class FixClass : Attribute
    {
        public FixClass(Type type)
        {

        }
        public FixClass(string fullName)
        {

        }
    }
}
