/*
 * Defines configuration records and the loader that builds them from tab-separated text assets.
 * LoadAll reads an index of factory type names and table paths, gets each factory singleton by
 * reflection and calls LoadSample, which fetches the text, runs ParseRawSample and then the
 * completion callback. Parsing resolves each row's class by name, maps header names to members
 * once per class, fills a new instance per row and stores it by sid in datas. Lookups then serve
 * those stored records, and copies come from Clone.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Core {
    public abstract class Sample {

        /// <summary>
        /// The setter discards its value; sid is written by reflection as the member named by the
        /// table's first header column.
        /// </summary>
        public virtual ushort Sid { get => sid; private set { } }

        protected ushort sid;

        /// <summary>
        /// 初始化方法
        /// </summary>
        public virtual void Init()
        {
     
        }

        /// <summary>
        /// 初始化克隆
        /// </summary>
        public virtual void InitClone()
        {
    
        }


        /// <summary>
        /// 仅供内部使用
        /// </summary>
        /// <returns></returns>
        public virtual Sample Clone()
        {
            // Shallow copy: value-type fields are copied, but reference fields, arrays included,
            // point to the same objects as the source until InitClone replaces them on the copy.
            Sample temp = MemberwiseClone() as Sample;
            temp.InitClone();
            return temp;
        }
    }

    public abstract class SampleLoader
    {
        public const string classKey = "class";

        /// <summary>
        /// Stays null until ParseRawSample gets past its header checks, so GetSample, GetAllSample
        /// and IsContainSample need a completed load first.
        /// </summary>
        protected Dictionary<ushort, Sample> datas;
        

        public Sample GetSample(ushort sid)
        {
            if (!datas.ContainsKey(sid))
            {
                Debug.LogErrorFormat("<{0}> Can not get sample by sid = {1}", GetType().FullName, sid);
                return null;
            }
            return datas[sid];
        }

        public Dictionary<ushort, Sample> GetAllSample() {
            // Returns the live dictionary rather than a copy; changes made through it affect every
            // later lookup.
            return datas;
        }

        public bool IsContainSample(ushort sid)
        {
            return datas.ContainsKey(sid);
        }

        	/// <summary>
		/// 加载 Config 的原始数据
		/// </summary>
		/// <param name="path"></param>
		/// <param name="call"></param>
		public void LoadSample(string path, CallBack0 call)
        {
            // Inside the callback the order is parse, then notify, then unload; a parse failure is
            // rethrown with the table path and skips both the callback and the unload.
            ResourceManager.Instance.Load<TextAsset>(path, (asset) =>
            {
                try
                {
                    ParseRawSample(asset.text);
                }
                catch (Exception e)
                {
                    throw new Exception(string.Format("配置表 {0} 加载失败.\n{1}", path, e));
                }

                call?.Invoke();

                ResourceManager.Instance.UnloadFile(path);
            }, Core.ResourceManager.CacheType.None);
        }

        /// <summary>
        /// 初步解析原始数据
        /// </summary>
        /// <param name="txt"></param>
        public virtual void ParseRawSample(string txt)
        {
            // Splitting on both '\n' and '\r' with empty entries removed handles either line
            // ending and drops blank lines, so the row indices below count non-empty lines only.
            string[] lines = txt.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            int length = lines.Length;
            // Three header lines (field names, a second line not read here, type names) plus at
            // least one data row are required.
            if (length < 4)
            {
                Debug.LogErrorFormat("<{0}> Can not load sample，sample data is null", GetType().FullName);
                return;
            }
            char[] split = new char[] { '\t' };
            string[] fields = lines[0].Split(split);
            string[] typeNames = lines[2].Split(split);
            int fieldLen = fields.Length;
            int typeIndex = -1;
            // 从第一行获取class的下标
            for (int i = 0; i < fieldLen; i++)
            {
                if (fields[i] == classKey)
                {
                    typeIndex = i;
                    break;
                }
            }

            // 没有包含class字段，直接返回
            if (typeIndex < 0)
            {
                Debug.LogErrorFormat("<{0}> Can not load sample，sample dont have class field", GetType().FullName);
                return;
            }
            datas = new Dictionary<ushort, Sample>(length - 3);

            // 缓存反射信息
            Dictionary<string, MemberInfo[]> dicMemberCache = new Dictionary<string, MemberInfo[]>();
            Dictionary<string, Type> dicTypeCache = new Dictionary<string, Type>();

            string[] rawData;
            string className;
            Sample sample;
            for (int i = 3; i < length; i++)
            {
                rawData = lines[i].Split(split);
                className = rawData[typeIndex];
                // Cells carry surrounding quote characters; removing the first and last characters
                // turns a cell "Hero" with its quotes into Hero.
                className = className.Substring(1, className.Length - 2); // 去掉 "
                Type type;
                if (!dicTypeCache.TryGetValue(className, out type))
                {
                    type = GetEnvirType(className);
                    dicTypeCache.Add(className, type);
                }

                if (type == null)
                {
                    Debug.LogErrorFormat("<{0}> Can not load sample，class name = {1} dont find", GetType().FullName, rawData[typeIndex]);
                    // Stopping here keeps the rows already added and drops this row and every
                    // later one; the duplicate-sid check below behaves the same way.
                    return;
                }
                MemberInfo[] fieldInfos;
                if (!dicMemberCache.TryGetValue(className, out fieldInfos))
                {
                    fieldInfos = ReflectField(type, fields);
                    dicMemberCache.Add(className, fieldInfos);
                }
                // The name must be the full type name, and the type needs a public parameterless
                // constructor for this call to build it.
                sample = type.Assembly.CreateInstance(className) as Sample;
                InstanceSample(sample, fieldInfos, rawData, typeNames);
                if (datas.ContainsKey(sample.Sid))
                {
                    Debug.LogErrorFormat("<{0}> Can not load sample,because had same sid {1}.", GetType().FullName, sample.Sid);
                    return;
                }
                datas.Add(sample.Sid, sample);
            }
        }

        /// <summary>
        /// field and rawData are indexed by header column, so a row must have at least as many
        /// cells as the header has names.
        /// </summary>
        protected void InstanceSample(Sample sample, MemberInfo[] field, string[] rawData, string[] typeNames)
        {
            // Column 0 is parsed as a ushort from the raw cell without quote stripping and must
            // map to a field, so the first header names a field and its cells hold bare numbers
            // such as 1001.
            int fieldLen = field.Length;
            ((field[0] as FieldInfo)).SetValue(sample, ConfigUtils.Convert2Value("ushort", rawData[0]));
            for (int i = 1; i < fieldLen; i++)
            {
                string value = rawData[i];
                // Columns with no matched member, the class column among them, and cells holding
                // only two quote characters are skipped, leaving the member's default.
                if (field[i] == null || value == "\"\"")
                    continue;

                try
                {
                    if (field[i] is FieldInfo)
                        (field[i] as FieldInfo).SetValue(sample, ConfigUtils.Convert2Value(typeNames[i], value.Substring(1, value.Length - 2)));
                    else
                        (field[i] as PropertyInfo).SetValue(sample, ConfigUtils.Convert2Value(typeNames[i], value.Substring(1, value.Length - 2)), null);
                }catch(Exception e)
                {
                    // Rethrows with the member name, sid cell, declared type and unquoted value,
                    // followed by the original exception text.
                    throw new Exception(string.Format("解析配置出错，属性名 {0} , sid {1} , 类型 {2} , 值 {3}\n{4}", field[i].Name, rawData[0], typeNames[i], value.Substring(1, value.Length - 2), e.ToString()));
                }
            }
        }

        public static MemberInfo[] ReflectField(Type t, string[] fieldNames)
        {
            // This first pass only warns: a declared field that a fresh instance fills with an
            // object other than a string would be shared by every Clone copy, since copies are
            // shallow.
            FieldInfo[] infos = t.GetFields(BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            object instance = t.Assembly.CreateInstance(t.FullName);
            for (int i =0; i< infos.Length; i ++) {
                var value = infos[i].GetValue(instance);
                if (value != null && !value.GetType().IsValueType &&
                value.GetType().Name != typeof(string).Name)
                {
                    Debug.LogErrorFormat("警告，配置类 {0} 中，包含有不可靠的引用数据 {1}，且默认被类初始化，请修改初始化至 InitClone()或Init() 方法中 ", t.Name, infos[i].Name);
                }
            }
            
            int len = fieldNames.Length;
            MemberInfo[] members = new MemberInfo[len];
            string fieldName;
            for (int i = 0; i < len; i++)
            {
                fieldName = fieldNames[i];
                // Each result slot lines up with a header column; skipped or unmatched columns
                // stay null so InstanceSample ignores them.
                if (fieldName == string.Empty || fieldName == classKey)
                    continue;
                // 属性 以 p_ 开头
                if (fieldName.StartsWith("p_") || fieldName.StartsWith("P_"))
                {
                    // Example: "p_maxHp" becomes "MaxHp", looked up first as a public property and
                    // then as a non-public instance one.
                    fieldName = fieldName.Substring(2, 1).ToUpper() + fieldName.Substring(3);
                    members[i] = t.GetProperty(fieldName) ?? t.GetProperty(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
                }
                else
                {
                    // Plain names try the exact field, then a "t_" prefixed one, public first and
                    // then non-public instance; e.g. "hp" can bind to hp or t_hp.
                    members[i] = t.GetField(fieldName) ?? t.GetField("t_" + fieldName) ?? t.GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance) ?? t.GetField("t_" + fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
                }
            }
            return members;
        }



        /// <summary>
		/// 反射目标对象
		/// </summary>
		/// <param name="className"></param>
		/// <returns></returns>
		public static Type GetEnvirType(string className)
        {
            if (string.IsNullOrEmpty(className))
            {
                Debug.LogErrorFormat("Can not reflect class because className is empty");
                return null;
            }

            // Type.GetType with a bare name searches only the calling assembly and mscorlib, hence
            // the scan of every loaded assembly, which returns the first match.
            Type type = Type.GetType(className);
            if (type == null)
            {
                Assembly[] assemblys = AppDomain.CurrentDomain.GetAssemblies();
                for (int i = 0; i < assemblys.Length; i++)
                {
                    type = assemblys[i].GetType(className);
                    if (type != null)
                    {
                        return type;
                    }
                }
            }
            else
            {
                return type;
            }

            Debug.LogErrorFormat("Can not reflect class Type by classname \"{0}\"", className);
            return null;

        }


        protected SampleLoader() { }

        /// <summary>
        /// 静态加载所有Samplet
        /// </summary>
        /// <param name="path"></param>
        /// <param name="call">回调参数 <原子表总数，已加载数></param>
        public static void LoadAll(string path, CallBack<int, int> call)
        {
            ResourceManager.Instance.Load<TextAsset>(path, (asset) =>
            {
                Type factoryType = typeof(ConfigFactory<>);
               
                // Index rows hold a factory type name, a tab, then the table path; lines starting
                // with "//" and lines whose first tab is missing or at position 0 are ignored.
                string[] rows = asset.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                
                Dictionary<string, string> dicTemp = new Dictionary<string, string>();
                for (int i = 0; i < rows.Length; i++)
                {
                    var row = rows[i];
                    if (row.StartsWith("//"))
                        continue;
                    int index = row.IndexOf("\t");
                    if (index <1)
                        continue;
                    string factoryName = row.Substring(0, index);
                    string configPath = row.Substring(index +1);
                    if (configPath == string.Empty|| factoryName == string.Empty) {
                        Debug.LogErrorFormat("factoryName {0} or configPath {1} is null", factoryName, configPath);
                        // One empty name or path aborts the whole index before any table loads; a
                        // repeated factory name makes Add throw.
                        return;
                    }
                    dicTemp.Add(factoryName, configPath);
                }

                int len = dicTemp.Count;
                int index2 = 0;
                foreach (var kvp in dicTemp)
                {
                    // Builds ConfigFactory<X> for the named type X and reads its Instance, the
                    // same singleton BaseConfig later queries.
                    Type loadType = factoryType.MakeGenericType(GetEnvirType(kvp.Key));
                    SampleLoader sample = loadType.GetProperty("Instance").GetValue(null, null) as SampleLoader;

                    sample.LoadSample(kvp.Value, () => {
                        Debug.Log(string.Format("<{0}> load config \"{1}\" complete.", kvp.Key, kvp.Value));
                        // index2 is shared by every completion callback: with three tables, call
                        // receives (3,1), (3,2), (3,3) and the completion log appears once. An
                        // empty index never invokes call.
                        if (++index2 >= len)
                        {
                            Debug.Log(string.Format("{0}    配置表加载完成", path));
                        }
                        call?.Invoke(len, index2);
                    });
                }

            }, Core.ResourceManager.CacheType.None);
        }
    }
}
