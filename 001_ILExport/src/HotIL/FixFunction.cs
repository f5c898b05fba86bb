/*
 * Marker attribute for methods and properties whose constructors keep nothing; HotFixManager reads
 * their arguments from assembly metadata to find the host type and field.
 */
using System;

namespace HotIL
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public class FixFunction : Attribute
    {
        public FixFunction()
        {
        }

        public FixFunction(Type type)
        {

        }

        public FixFunction(string fieldNameOrTypeName)
        {
        }

        public FixFunction(Type type, string fieldName)
        {

        }

        public FixFunction(string typeName, string fieldName)
        {

        }
    }
}
