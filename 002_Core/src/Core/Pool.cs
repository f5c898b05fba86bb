using System;
using System.Collections.Generic;

namespace Core
{
    /// <summary>
    /// An object a Pool can hand out again; Clear readies it for its next use.
    /// </summary>
    public interface IReference
    {
        void Clear();
    }

    /// <summary>
    /// Reuses objects: Get hands back one that was Put, of the asked type, or makes a new one.
    /// </summary>
    public class Pool
    {
        readonly Dictionary<Type, Stack<IReference>> free = new Dictionary<Type, Stack<IReference>>();

        public T Get<T>() where T : class, IReference, new()
        {
            Stack<IReference> stack;
            if (free.TryGetValue(typeof(T), out stack) && stack.Count > 0)
            {
                return (T)stack.Pop();
            }
            return new T();
        }

        public void Put(IReference item)
        {
            item.Clear();
            Stack<IReference> stack;
            if (!free.TryGetValue(item.GetType(), out stack))
            {
                stack = new Stack<IReference>();
                free.Add(item.GetType(), stack);
            }
            stack.Push(item);
        }
    }
}
