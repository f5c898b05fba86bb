/*
 * Extension that maps each element of an array through a delegate into a new array of the same
 * length, keeping the order.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Core
{
    public static class Ex
    {
        public delegate T2 GetValue<T1, T2>(T1 Key);

        public static T2[] ToArray<T1, T2>(this T1[] array1, GetValue<T1, T2> call)
        {
            int size = array1.Length;
            T2[] array2 = new T2[size];
            for (int i = 0; i < size; i++)
            {
                array2[i] = call.Invoke(array1[i]);
            }
            return array2;
        }
    }
}
