/*
 * Creates one ILRuntime domain, loads the hotfix assembly from a file and applies fixes only if
 * the hotfix reports a version above a fixed threshold. Init then registers value-type binders,
 * generated CLR bindings and delegate signatures, and caches the whitelisted fixable CLR types by
 * full name. Fix walks every interpreted type. For each static method tagged FixFunction, it
 * resolves a host type from the method's attribute or else the class's FixClass, and sets a field
 * on that host to a new Fixer built from the method. The cache and the domain are shared static
 * state, and the cache must be filled before Fix reads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.Runtime.Enviorment;
using UnityEngine;
using ILRuntime.Runtime.Intepreter;
using System.Runtime.CompilerServices;
using Mono.Cecil;
using Mono.Collections.Generic;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace HotIL
{
    public static class HotFixManager
    {
        /// <summary>
        /// Whitelisted fixable CLR types keyed by reflection FullName, where nested types use '+';
        /// filled by CacheFixableTypes and read only through GetFixableType.
        /// </summary>
        private static Dictionary<string, Type> _fixableTypesDict = new Dictionary<string, Type>();

        /// <summary>
        /// Single interpreter domain; once it is non-null, Init does nothing on later calls.
        /// </summary>
        private static AppDomain _app;
        public static AppDomain App
        {
            get
            {
                return _app;
            }
        }

        /// <summary>
        /// Default name of the host field for each fixed method, e.g. method Update gives
        /// __fix_Update__.
        /// </summary>
        public const string FixFunctionFormat = "__fix_{0}__";

        public static void Init(string hotfixUrl, string[] fixableAssemblyWhiteList, string[] fixableTypeWhiteList)
        {
            if (_app != null)
                return;

            // _app is set before the file load and version check, so any later Init returns at the
            // guard above even if this call throws or stops early.
            _app = new AppDomain();
            _app.RegisterCrossBindingAdaptor(new CoroutineAdapter());

            // Load From UpdateFolder
            using (FileStream fs = File.Open(hotfixUrl, FileMode.Open))
            {
                // hotfixUrl is opened as a file path with FileMode.Open, so a missing file throws;
                // the stream is only needed during LoadAssembly.
                _app.LoadAssembly(fs);
            }

            // When the hotfix reports no usable version, the assembly stays loaded but no bindings
            // are registered and no fields are replaced.
            if (!CheckNeedFix(_app))
                return;

            #region registers
            _app.RegisterValueTypeBinder(typeof(Vector3), new Vector3Binder());
            _app.RegisterValueTypeBinder(typeof(Quaternion), new QuaternionBinder());
            _app.RegisterValueTypeBinder(typeof(Vector2), new Vector2Binder());

            //个人建议ILRuntime开发者评估使用CLR方式的绑定，因为CLR方式的绑定无需解释运行时的反射调用，从而会有更好的性能，但是有一些语言特性则可能受限。
            ILRuntime.Runtime.Generated.CLRBindings.Initialize(_app);

            RegDelegate(_app);
            #endregion

            // Must run before Fix, which resolves host types only through the cache built here.
            CacheFixableTypes(fixableAssemblyWhiteList, fixableTypeWhiteList);

            Fix();

        }

        private static bool CheckNeedFix(AppDomain app)
        {
            // Calls the static Get of Hotfix.Version inside the interpreter with no instance and
            // no arguments; a non-string result becomes null through the as cast.
            var hotfixVersion = app.Invoke("Hotfix.Version", "Get", null, null) as string;
            if (string.IsNullOrEmpty(hotfixVersion))
                return false;

            // Fixes apply only when VersionCompare gives a positive result for the hotfix version
            // against the fixed threshold string.
            if (UpdateUtils.VersionCompare(hotfixVersion, "0.0.11") <= 0)
                return false;

            return true;
        }

        private static void CacheFixableTypes(string[] fixableAssemblyWhiteList, string[] fixableTypeWhiteList)
        {
            var arr = FixableFilter.FilterFixableClasses(fixableAssemblyWhiteList, fixableTypeWhiteList);

            // Clearing first lets a repeated call rebuild the cache; Add still throws if the
            // filter returns two types with the same FullName.
            _fixableTypesDict.Clear();
            for (int i = 0, arrCount = arr.Count; i < arrCount; i++)
            {
                var fixableType = arr[i];

                // 高频访问优化 : 添加访问缓存
                _fixableTypesDict.Add(fixableType.FullName, fixableType);
            }
        }

        /// <summary>
        /// 从 ILType->TypeDefinition 反向进行Fix.
        /// </summary>
        private static void Fix()
        {
            // Only interpreted types (ILType) are gathered; CLR types in LoadedTypes fail the as
            // cast and are skipped.
            var arr = new List<ILType>();
            foreach (var kv in _app.LoadedTypes)
            {
                Debug.Log(kv.Key);
                var ilType = kv.Value as ILType;
                if(ilType != null)
                    arr.Add(ilType);
            }

            for (int i = 0, arrCount = arr.Count; i < arrCount; i++)
            {
                var ilType = arr[i];
                TypeDefinition tdType = ilType.TypeDefinition;

                // 类级别 FixClass
                Type classLevelType = HasLabel_FixClass(tdType.CustomAttributes);

                // classLevelType is the fallback host for every FixFunction method in this type
                // that names no host of its own.
                var ilMethods = ilType.GetMethods();
                for (int j = 0, count = ilMethods.Count; j < count; j++)
                {
                    var ilMethod = ilMethods[j] as ILMethod;
                    if (ilMethod == null)
                        continue;

                    // Only static methods are wired; instance methods are skipped even when
                    // tagged.
                    if (!ilMethod.IsStatic)
                        continue;

                    // 1. 拿信息
                    //     1.1 拿 FixFunction 标记
                    MethodDefinition method = ilMethod.Definition;
                    Type functionLevelType;
                    string overridedFixFieldName;
                    if (!HasLabel_FixMethod(method.CustomAttributes, out functionLevelType, out overridedFixFieldName))
                        continue;

                    //     1.2 拿该方法用于存储替换值委托的字段
                    functionLevelType = functionLevelType ?? classLevelType;
                    // Example: a parameterless FixFunction in a class with no whitelisted FixClass
                    // leaves both hosts null and is logged here.
                    if (functionLevelType == null)
                    {
                        Debug.LogErrorFormat("FixMethod Error => functionHost is null, in: {0}.{1}", tdType.FullName, method.Name);
                        continue;
                    }

                    const BindingFlags bindingFlags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
                    // An explicit field name wins; otherwise a method named Tick looks for
                    // __fix_Tick__.
                    var fixFieldName = overridedFixFieldName ?? string.Format(FixFunctionFormat, method.Name);
                    var fi = functionLevelType.GetField(fixFieldName, bindingFlags);
                    // The field is set with a null target, so it must be static on the host; a
                    // missing field is logged and the loop moves on to the next method.
                    if (fi == null)
                        Debug.LogErrorFormat("FixMethod Error => fixField is null, in: {0}.{1}", tdType.FullName, method.Name);
                    else
                        // 替换
                        fi.SetValue(null, new Fixer(ilMethod.ReflectionMethodInfo));
                }
            }
        }

        /// <summary>
        /// Only the first FixClass attribute counts: if its name is not in the whitelist cache the
        /// result is null and later FixClass attributes are not checked. Attributes are matched by
        /// full type name because they come from Cecil metadata, not reflection.
        /// </summary>
        private static Type HasLabel_FixClass(Collection<CustomAttribute> CustomAttributes)
        {
            for (int i = 0, cnt = CustomAttributes.Count; i < cnt; i++)
            {
                var customAttribute = CustomAttributes[i];

                // 1. 判断这个 CustomAttribute 的类型是否为 FixClass
                if (customAttribute.AttributeType.FullName != typeof(FixClass).FullName)
                    continue;

                // 2. 拿参数: 类型(string fullname or TypeReference)
                var arg0 = customAttribute.ConstructorArguments[0].Value;
                // The Type overload appears in metadata as a TypeReference, the string overload as
                // the raw full name.
                var typeFullName = arg0 is TypeReference
                    ? (arg0 as TypeReference).FullName
                    : (string)arg0;

                // 3. 通过检测白名单, 将定义的类映射到相关类型
                return GetFixableType(typeFullName);
            }

            return null;
        }

        /// <summary>
        /// Returns true for the first FixFunction attribute, with its host type and optional field
        /// name; returns false only when no such attribute exists.
        /// </summary>
        private static bool HasLabel_FixMethod(Collection<CustomAttribute> customAttributes, out Type type, out string fieldName)
        {
            for (int i = 0, cnt = customAttributes.Count; i < cnt; i++)
            {
                var customAttribute = customAttributes[i];

                // 1. 判断这个 CustomAttribute 的类型是否为 FixMethod
                if (customAttribute.AttributeType.FullName != typeof(FixFunction).FullName)
                    continue;

                var valueList  = customAttribute.ConstructorArguments;
                switch (valueList.Count)
                {
                    // FixFunction(Type) or FixFunction(string): a string naming a fixable type is
                    // the host, any other string the field name.
                    case 1:
                        var arg0 = valueList[0].Value;
                        // Example: FixFunction("Game.Player") with Game.Player cached gives type
                        // Player and no field name; FixFunction("__fix_Run__") matches no type, so
                        // it becomes the field name and the host falls back to the class level.
                        type = GetFixableType(arg0 is TypeReference ? (arg0 as TypeReference).FullName : (string)arg0);
                        fieldName = arg0 is TypeReference || type != null ? null : (string)arg0;
                        return true;
                    // FixFunction(Type, string) or FixFunction(string, string): the host, then the
                    // field name.
                    case 2:
                        var host = valueList[0].Value;
                        type = GetFixableType(host is TypeReference ? (host as TypeReference).FullName : (string)host);
                        // Both two-argument overloads take the field name as a string, so the
                        // second argument is cast directly.
                        fieldName = (string)valueList[1].Value;
                        return true;
                    default:
                        // The parameterless overload lands here: no host and no field name, so Fix
                        // uses the class-level host and the default field name.
                        type = null;
                        fieldName = null;
                        return true;
                }
            }

            type = null;
            fieldName = null;

            return false;
        }

        private static Type GetFixableType(string fullName)
        {
            // Cecil writes nested types as Outer/Inner while reflection uses Outer+Inner, so
            // Game.Outer/Inner becomes Game.Outer+Inner before lookup; unknown names give null.
            fullName = fullName.Replace('/', '+');

            Type fixableType;
            _fixableTypesDict.TryGetValue(fullName, out fixableType);

            return fixableType;
        }

        /// <summary>
        /// Register delegates -- All delegate used in Hotfix Project need to be registered here.
        /// The regs was generated by ILRuntimeRegGenerator script automatically.
        /// </summary>
        /// <param name="appdomain"></param>
        public static void RegDelegate(AppDomain appdomain)
        {
            DelegateManager delegateManager = appdomain.DelegateManager;
            delegateManager.RegisterMethodDelegate<ILTypeInstance>();
            delegateManager.RegisterFunctionDelegate<ILTypeInstance>();
            delegateManager.RegisterFunctionDelegate<ILTypeInstance, ILTypeInstance, System.Int32>();
            // Wraps a hotfix delegate typed as Func<ILTypeInstance, ILTypeInstance, int> so it can
            // be passed where a Comparison<ILTypeInstance> is expected, such as List.Sort.
            delegateManager.RegisterDelegateConvertor<System.Comparison<ILTypeInstance>>((act) =>
            {
                return new System.Comparison<ILTypeInstance>((x, y) =>
                {
                    return ((Func<ILTypeInstance, ILTypeInstance, System.Int32>)act)(x, y);
                });
            });
            delegateManager.RegisterFunctionDelegate<System.Object>();
            delegateManager.RegisterMethodDelegate<System.Object>();
            delegateManager.RegisterFunctionDelegate<System.Object, System.Object>();
            delegateManager.RegisterMethodDelegate<System.Object[]>();
            delegateManager.RegisterFunctionDelegate<System.Object[], System.Object>();
            delegateManager.RegisterFunctionDelegate<System.Object, System.Object[]>();
            delegateManager.RegisterFunctionDelegate<System.Object[], System.Object[]>();
            delegateManager.RegisterMethodDelegate<System.Int64>();
            delegateManager.RegisterMethodDelegate<System.UInt64>();
            delegateManager.RegisterMethodDelegate<System.Int32>();
            delegateManager.RegisterMethodDelegate<System.UInt32>();
            delegateManager.RegisterMethodDelegate<System.Int16>();
            delegateManager.RegisterMethodDelegate<System.UInt16>();
            delegateManager.RegisterMethodDelegate<System.Byte>();
            delegateManager.RegisterMethodDelegate<System.SByte>();
            delegateManager.RegisterMethodDelegate<System.Char>();
            delegateManager.RegisterMethodDelegate<System.String>();

            // The generated signatures are added to the same manager after the hand-written ones
            // above.
            Generated.DelegateRegister.Register(delegateManager);
        }
    }
}
