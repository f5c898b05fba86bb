// Stand-in of the ILRuntime interpreter, written for this project. Files of the project import
// these ILRuntime namespaces but use nothing from them; one empty type named after the real
// library's stands in each so the imports resolve.
namespace ILRuntime.Other
{
    public class NeedAdaptorAttribute : System.Attribute
    {
    }
}

namespace ILRuntime.Runtime.Stack
{
    public struct StackObject
    {
    }
}

namespace ILRuntime.Reflection
{
    public class ILRuntimeParameterInfo : System.Reflection.ParameterInfo
    {
    }
}
