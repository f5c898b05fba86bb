/*
 * Wraps a single mutable value of T in a reference type.
 */
namespace HotIL
{
    public class RefOutParam<T>
    {
        public T Value;

        public RefOutParam(T value)
        {
            Value = value;
        }
    }
}
