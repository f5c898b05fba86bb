// Stand-in of the ILRuntime interpreter, written for this project: the entry of the generated CLR
// bindings. The stand-in calls the patch through reflection and has no bindings to register.
using ILRuntime.Runtime.Enviorment;

namespace ILRuntime.Runtime.Generated
{
    public static class CLRBindings
    {
        public static void Initialize(AppDomain app)
        {
        }
    }
}
