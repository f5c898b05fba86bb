/*
 * Static event bus keyed by enum values, each mapping to a list of CallBack delegates that
 * DispatchEvent invokes from the last added to the first. An isDispatching flag ties the methods
 * together: while it is set, RemoveEvent nulls slots instead of shrinking the list, and the
 * dispatch loop or RemoveEmptyEvents later deletes those null slots. Nested dispatch and cleanup
 * during dispatch are refused with an error, but only in the editor.
 */
using System.Collections.Generic;

using UnityEngine;
using System;

namespace Core
{
    /// <summary>
    /// 全局事件类，在游戏内发送事件无须实例化对象即可完成
    /// </summary>
    public class GlobalEvent
    {
        /// <summary>
        /// 事件监听集合
        /// </summary>
        static Dictionary<System.Enum, List<CallBack>> eventDic = new Dictionary<System.Enum, List<CallBack>>(6);

        /// <summary>
        /// 添加全局事件监听
        /// </summary>
        /// <param name="type">事件类型</param>
        /// <param name="callBack">监听回调</param>
        public static void AddEvent(System.Enum type, CallBack callBack)
        {
            List<CallBack> callbacks;
            // The duplicate check runs only in the editor; in a build the same callback can be
            // added twice and then runs twice per dispatch.
            if (eventDic.TryGetValue(type, out callbacks))
            {
                //防止同一个方法被挂载多次
                if (Application.isEditor && callbacks.Contains(callBack))
                {
                    Debug.LogError("AddEvent: target event CallBack already exists !");
                    return;
                }
                callbacks.Add(callBack);
            }
            else
            {
                eventDic.Add(type, new List<CallBack>(3) { callBack });
            }
        }

        /// <summary>
        /// 移除全局事件监听
        /// </summary>
        /// <param name="type">事件类型</param>
        /// <param name="callBack">监听回调</param>
        public static void RemoveEvent(System.Enum type, CallBack callBack)
        {
            List<CallBack> callbacks;
            if (eventDic.TryGetValue(type, out callbacks))
            {
                // Scans from the end and stops at the first match, so for a callback added twice
                // only the later copy is removed.
                for (int i = callbacks.Count - 1; i >= 0; i--)
                {
                    if (callbacks[i] == callBack)
                    {
                        // Nulling keeps indices stable for the running backwards loop, which
                        // removes the slot when it reaches it.
                        if (isDispatching)
                            callbacks[i] = null;
                        else
                            callbacks.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 移除指定类型的全部事件监听
        /// </summary>
        /// <param name="type">事件类型</param>
        public static void RemoveAllEvent(System.Enum type)
        {
            eventDic.Remove(type);
        }

        /// <summary>
        /// 移除空引用监听
        /// </summary>
        public static void RemoveEmptyEvents()
        {
            if (Application.isEditor && isDispatching)
            {
                Debug.LogError("不支持派发事件中调用清理方法");
                return;
            }

            Enum[] keys = new Enum[eventDic.Keys.Count];
            eventDic.Keys.CopyTo(keys, 0);
            // Keys are copied because entries are removed from the dictionary inside the loop;
            // types left without callbacks are removed too.
            for (int j = keys.Length - 1; j >= 0; j--)
            {
                List<CallBack> lst = eventDic[keys[j]];
                for (int i = lst.Count - 1; i >= 0; i--)
                {
                    if (lst[i] == null)
                        lst.RemoveAt(i);
                }
                if (lst.Count <= 0)
                    eventDic.Remove(keys[j]);
            }
        }

        static bool isDispatching = false;
        /// <summary>
        /// 事件派发
        /// </summary>
        /// <param name="type">事件类型</param>
        /// <param name="args">事件参数</param>
        public static void DispatchEvent(System.Enum type, params object[] args)
        {
            if (Application.isEditor && isDispatching)
            {
                Debug.LogError("不支持嵌套调用 DispatchEvent ");
                return;
            }
            List<CallBack> callbacks;
            if (eventDic.TryGetValue(type, out callbacks))
            {
                isDispatching = true;
                try
                {
                    // Backwards iteration means callbacks added during dispatch land past the
                    // current index and wait for the next dispatch. If a callback removes an
                    // earlier-added one, for example B removing A in list A,B,C, A's slot becomes
                    // null and is deleted when the loop reaches it.
                    for (int i = callbacks.Count - 1; i >= 0; i--)
                    {
                        if (callbacks[i] != null)
                            callbacks[i].Invoke(args);

                        if (callbacks[i] == null)
                            callbacks.RemoveAt(i);
                    }
                }
                finally
                {
                    // The flag is cleared even when a callback throws; the exception still leaves
                    // this method and skips the remaining callbacks.
                    isDispatching = false;
                }
            }
        }

        public static bool Contains(System.Enum type, CallBack callBack)
        {
            List<CallBack> callbacks;
            if (eventDic.TryGetValue(type, out callbacks))
                return callbacks.Contains(callBack);
            return false;
        }

        public static void Dispose()
        {
            eventDic.Clear();
        }
    }
}
