/*
 * Mutable key/value pair with value equality, so two separately built pairs with equal parts
 * compare equal and hash alike.
 */
using System;

namespace Core
{
    public sealed class Pair<K, V>
    {
        public K Key { get; set; }
        public V Value { get; set; }

        public Pair(K key, V value)
        {
            Key = key;
            Value = value;
        }

        public Pair()
        {
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (base.Equals(obj))
                return true;
            Pair<K, V> pair = obj as Pair<K, V>;
            if (pair != null)
            {
                // Null parts are equal only to null: pairs match when both keys match and both
                // values match.
                if (Key != null)
                {
                    if (!Key.Equals(pair.Key))
                        return false;
                    if (Value != null)
                        return Value.Equals(pair.Value);
                    return pair.Value == null;
                }
                if (Value != null)
                {
                    if (!Value.Equals(pair.Value))
                        return false;
                    return pair.Key == null;
                }
                return pair.Key == null && pair.Value == null;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Key hash times 13 plus value hash, null counting as 0: key hash 2 and value hash 5
            // give 31. Changing Key or Value changes the hash, so a pair used as a dictionary key
            // must not be changed.
            int hc = (Key == null) ? 0 : Key.GetHashCode() * 13;
            hc += (Value == null) ? 0 : Value.GetHashCode();
            return hc;
        }

        // Summary:
        //     Returns a System.String that represents the current System.Object.
        //
        // Returns:
        //     A System.String that represents the current System.Object.
        public override string ToString()
        {
            // string.Concat writes null parts as empty, so key a and a null value give a=.
            return string.Concat(Key, "=", Value);
        }
    }
}
