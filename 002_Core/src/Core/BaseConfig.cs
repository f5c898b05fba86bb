/*
 * Static access to configuration records of type T held by the loader singleton T2. GetConfig and
 * GetConfigs hand out the shared loaded instances. CreateEntity and CreateEntities instead return
 * fresh copies made by Clone followed by Init, so changing an entity leaves the loaded record
 * untouched. The loader is fetched once through ConfigFactory<T2>.Instance and cached in a static
 * field, so its data must be parsed before any lookup here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// 继承自 Sample 的 sid 基类
    /// </summary>
    public class BaseConfig<T, T2> : Sample where T : Sample, new() where T2 : ConfigFactory<T2>, new()
    {
        /// <summary>
        /// Cached loader; as a static field of a generic type, there is one per closed
        /// BaseConfig&lt;T, T2&gt; pairing.
        /// </summary>
        protected static T2 factory;

        protected static T2 Factory
        {
            get
            {
                if (factory == null)
                {
                    var type = typeof(ConfigFactory<T2>);
                    // Reads the static Instance property reflectively; it returns the same lazily
                    // created T2 that SampleLoader.LoadAll fills.
                    factory = type.GetProperty("Instance").GetValue(null, null) as T2;
                }
                return factory;
            }
        }

        public static bool IsContainConfig(ushort sid)
        {
            return Factory.IsContainSample(sid);
        }

        /// <summary>
        /// 创建Entity对象
        /// </summary>
        /// <param name="sid"></param>
        /// <returns></returns>
        public static T CreateEntity(ushort sid)
        {
            Sample raw = Factory.GetSample(sid);
            if (raw == null)
                return null;

            // Clone is a memberwise copy, so reference-typed fields stay shared with the stored
            // record unless InitClone replaces them on the copy.
            Sample sample = raw.Clone();
            sample.Init();
            return sample as T;
        }

        public static T3 CreateEntity<T3>(ushort sid) where T3 : T
        {
            Sample raw = Factory.GetSample(sid);
            if (raw == null)
                return null;

            Sample sample = raw.Clone();
            sample.Init();
            return sample as T3;
        }


        public static T GetConfig(ushort sid)
        {
            Sample raw = Factory.GetSample(sid);
            if (raw == null)
            {
                // Factory.GetSample has already logged the miss, so a missing sid produces two
                // error lines.
                Debug.LogErrorFormat("GetConfig failure => class:{0}, sid:{1}", typeof(T).ToString(), sid);
                return null;
            }

            return raw as T;
        }

        public static T3 GetConfig<T3>(ushort sid) where T3 : T
        {
            Sample raw = Factory.GetSample(sid);
            if (raw == null)
            {
                Debug.LogErrorFormat("GetConfig failure => class:{0}, sid:{1}", typeof(T).ToString(), sid);
                return null;
            }

            return raw as T3;
        }

        public static Dictionary<ushort, T> CreateEntities()
        {
            Dictionary<ushort, Sample> raws = Factory.GetAllSample();
            Dictionary<ushort, T> dic = new Dictionary<ushort, T>(raws.Count);
            Sample sample;
            foreach (KeyValuePair<ushort, Sample> kvp in raws)
            {
                sample = kvp.Value.Clone();
                sample.Init();
                // A record whose class is not T is stored as null under its key rather than
                // skipped.
                dic.Add(kvp.Key, sample as T);
            }
            return dic;
        }

        public static Dictionary<ushort, T> GetConfigs()
        {
            Dictionary<ushort, Sample> raws = Factory.GetAllSample();
            Dictionary<ushort, T> dic = new Dictionary<ushort, T>(raws.Count);
            foreach (KeyValuePair<ushort, Sample> kvp in raws)
            {
                dic.Add(kvp.Key, kvp.Value as T);
            }
            return dic;
        }
    }
}
