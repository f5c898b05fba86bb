// Stand-in of the ILRuntime interpreter, written for this project: the type and method views of a
// loaded patch. An ILType wraps a Cecil TypeDefinition; its ILMethods give the Cecil definition and
// the matching System.Reflection method of the loaded patch assembly (found by metadata token).
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using Mono.Cecil;

namespace ILRuntime.CLR.TypeSystem
{
    public interface IType
    {
    }

    public class ILType : IType
    {
        private readonly TypeDefinition definition;
        private readonly Module module;
        private List<IMethod> methods;

        internal ILType(TypeDefinition definition, Module module)
        {
            this.definition = definition;
            this.module = module;
        }

        public TypeDefinition TypeDefinition
        {
            get { return definition; }
        }

        /// <summary>The type's own methods, constructors left out.</summary>
        public List<IMethod> GetMethods()
        {
            if (methods == null)
            {
                methods = new List<IMethod>();
                foreach (MethodDefinition method in definition.Methods)
                {
                    if (!method.IsConstructor)
                        methods.Add(new ILMethod(method, module));
                }
            }
            return methods;
        }
    }
}

namespace ILRuntime.CLR.Method
{
    public interface IMethod
    {
        string Name { get; }

        int ParameterCount { get; }
    }

    public class ILMethod : IMethod
    {
        private readonly MethodDefinition definition;
        private readonly Module module;
        private MethodInfo reflectionMethodInfo;

        internal ILMethod(MethodDefinition definition, Module module)
        {
            this.definition = definition;
            this.module = module;
        }

        public MethodDefinition Definition
        {
            get { return definition; }
        }

        public string Name
        {
            get { return definition.Name; }
        }

        public int ParameterCount
        {
            get { return definition.Parameters.Count; }
        }

        public bool IsStatic
        {
            get { return definition.IsStatic; }
        }

        public MethodInfo ReflectionMethodInfo
        {
            get
            {
                if (reflectionMethodInfo == null)
                    reflectionMethodInfo = (MethodInfo)module.ResolveMethod(definition.MetadataToken.ToInt32());
                return reflectionMethodInfo;
            }
        }
    }
}

namespace ILRuntime.Runtime.Intepreter
{
    /// <summary>An object of a patch type; the project names it only in delegate registrations.</summary>
    public class ILTypeInstance
    {
    }
}
