using System;
using System.Collections.Generic;
using System.Reflection;

namespace HotIL
{
    /// <summary>
    /// Finds the types a patch may bind into: every type of a white-listed assembly, and in other
    /// assemblies the types tagged Fixable or named in the type white list.
    /// </summary>
    public static class FixableFilter
    {
        public static List<Type> FilterFixableClasses(string[] fixableAssemblyWhiteList, string[] fixableTypeWhiteList)
        {
            var list = new List<Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                bool wholeAssembly = Array.IndexOf(fixableAssemblyWhiteList, assembly.GetName().Name) >= 0;
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type type in types)
                {
                    if (type == null || !type.IsClass)
                        continue;
                    if (wholeAssembly
                        || type.IsDefined(typeof(Fixable), true)
                        || (fixableTypeWhiteList != null && Array.IndexOf(fixableTypeWhiteList, type.FullName) >= 0))
                    {
                        list.Add(type);
                    }
                }
            }
            return list;
        }
    }
}
