using System.Collections.Generic;
using System.Reflection;

namespace HotIL
{
    /// <summary>
    /// A patch method bound into a hook field; FixerEx calls Method with argument arrays taken from
    /// and returned to a pool of arrays kept per length.
    /// </summary>
    public class Fixer
    {
        private static readonly Dictionary<int, Stack<object[]>> _pool = new Dictionary<int, Stack<object[]>>();

        public MethodInfo Method { get; private set; }

        public Fixer(MethodInfo method)
        {
            Method = method;
        }

        /// <summary>
        /// An array of exactly count slots.
        /// </summary>
        public static object[] Get(int count)
        {
            Stack<object[]> stack;
            if (_pool.TryGetValue(count, out stack) && stack.Count > 0)
            {
                return stack.Pop();
            }
            return new object[count];
        }

        /// <summary>
        /// Clears the slots so the pool keeps no arguments alive.
        /// </summary>
        public static void Put(object[] array)
        {
            System.Array.Clear(array, 0, array.Length);
            Stack<object[]> stack;
            if (!_pool.TryGetValue(array.Length, out stack))
            {
                stack = new Stack<object[]>();
                _pool.Add(array.Length, stack);
            }
            stack.Push(array);
        }
    }
}
