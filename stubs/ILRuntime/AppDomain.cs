// Stand-in of the ILRuntime interpreter, written for this project: instead of interpreting the
// patch, the domain reads it with Mono.Cecil (types, methods, custom attributes) and loads the same
// bytes with System.Reflection, so its methods are called by reflection. Delegate, adaptor and
// value-type registrations are accepted and need nothing more.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.Runtime.Intepreter;
using Mono.Cecil;

namespace ILRuntime.Runtime.Enviorment
{
    public class AppDomain
    {
        private readonly Dictionary<string, IType> mapType = new Dictionary<string, IType>();
        private readonly DelegateManager delegateManager = new DelegateManager();

        public DelegateManager DelegateManager
        {
            get { return delegateManager; }
        }

        /// <summary>Every type of the loaded patch by its Cecil full name (nested types as Outer/Inner).</summary>
        public Dictionary<string, IType> LoadedTypes
        {
            get { return mapType; }
        }

        public void LoadAssembly(Stream stream)
        {
            MemoryStream bytes = new MemoryStream();
            stream.CopyTo(bytes);
            Assembly assembly = Assembly.Load(bytes.ToArray());
            bytes.Position = 0;
            ModuleDefinition module = ModuleDefinition.ReadModule(bytes);
            foreach (TypeDefinition type in module.GetTypes())
                mapType[type.FullName] = new ILType(type, assembly.ManifestModule);
        }

        /// <summary>
        /// Calls the patch method of that name and argument count; null when the type or method is
        /// not in the patch.
        /// </summary>
        public object Invoke(string type, string method, object instance, params object[] p)
        {
            IType t;
            if (!mapType.TryGetValue(type, out t))
                return null;
            int paramCount = p != null ? p.Length : 0;
            foreach (IMethod m in ((ILType)t).GetMethods())
            {
                if (m.Name == method && m.ParameterCount == paramCount)
                    return ((ILMethod)m).ReflectionMethodInfo.Invoke(instance, BindingFlags.DoNotWrapExceptions, null, p, null);
            }
            return null;
        }

        public void RegisterCrossBindingAdaptor(CrossBindingAdaptor adaptor)
        {
        }

        public void RegisterValueTypeBinder(Type t, ValueTypeBinder binder)
        {
        }
    }

    /// <summary>Takes the delegate shapes the patch may hand to game code; reflection needs none of them.</summary>
    public class DelegateManager
    {
        public void RegisterMethodDelegate<T1>()
        {
        }

        public void RegisterMethodDelegate<T1, T2>()
        {
        }

        public void RegisterMethodDelegate<T1, T2, T3>()
        {
        }

        public void RegisterFunctionDelegate<TResult>()
        {
        }

        public void RegisterFunctionDelegate<T1, TResult>()
        {
        }

        public void RegisterFunctionDelegate<T1, T2, TResult>()
        {
        }

        public void RegisterFunctionDelegate<T1, T2, T3, TResult>()
        {
        }

        public void RegisterFunctionDelegate<T1, T2, T3, T4, TResult>()
        {
        }

        public void RegisterDelegateConvertor<T>(Func<Delegate, Delegate> action)
        {
        }
    }

    /// <summary>Lets a patch type derive from a game (CLR) type.</summary>
    public abstract class CrossBindingAdaptor
    {
        public abstract Type BaseCLRType { get; }

        public abstract Type AdaptorType { get; }

        public abstract object CreateCLRInstance(AppDomain appdomain, ILTypeInstance instance);
    }

    /// <summary>Binds a game value type for the interpreter; the stand-in keeps it registered only.</summary>
    public abstract class ValueTypeBinder
    {
    }

    public abstract class ValueTypeBinder<T> : ValueTypeBinder where T : struct
    {
    }
}
