/*
 * Converts text cells from configuration tables into typed values chosen by a type-name string.
 * Scalars parse directly, flat arrays split on commas, and jagged arrays split on '|' into rows
 * and then on commas within each row. Float and double parse with the invariant culture, while the
 * integral types use the plain Parse overloads. Malformed or out-of-range numbers throw from the
 * underlying Parse call, which SampleLoader.InstanceSample wraps with the field context.
 */
using System;
using System.Globalization;

namespace Core
{
    public sealed class ConfigUtils
    {
        /// <summary>
        /// Type names are matched exactly and case-sensitively, so "Int" or "List&lt;int&gt;"
        /// reaches the default branch; the result is returned boxed as object for the reflection
        /// setter.
        /// </summary>
        public static object Convert2Value(string type, string value)
        {
            switch (type)
            {
                case "bool":
                    return ParseBool(value);
                case "byte":
                    return byte.Parse(value);
                case "char":
                    return char.Parse(value);
                case "short":
                    return short.Parse(value);
                case "ushort":
                    return ushort.Parse(value);
                case "int":
                    return int.Parse(value);
                case "float":
                    // Float parsing ignores the device locale, so "0.5" always reads as one half
                    // even where the locale writes decimals with a comma.
                    return float.Parse(value, CultureInfo.InvariantCulture);
                case "long":
                    return long.Parse(value);
                case "double":
                    return double.Parse(value, CultureInfo.InvariantCulture);
                case "string":
                    return value;

                case "bool[]":
                    return ParseBoolArr(value);
                case "byte[]":
                    return ParseByteArr(value);
                case "char[]":
                    return ParseCharArr(value);
                case "short[]":
                    return ParseShortArr(value);
                case "ushort[]":
                    return ParseUShortArr(value);
                case "int[]":
                    return ParseIntArr(value);
                case "long[]":
                    return ParseLongArr(value);
                case "double[]":
                    return ParseDoubleArr(value);
                case "float[]":
                    return ParseFloatArr(value);
                case "string[]":
                    // Empty pieces are kept: "a,,b" gives {"a", "", "b"}, and an empty input gives
                    // a one-element array holding "".
                    return value.Split(',');

                case "bool[][]":
                    {
                        // Example for int[][]: "1,2|3" splits into "1,2" and "3", giving
                        // {{1,2},{3}}; each row may have its own length.
                        string[] outs = value.Split('|');
                        bool[][] ret = new bool[outs.Length][];
                        // Filling from the end is only index order; each slot is written once, so
                        // the direction does not change the result.
                        for (int i = outs.Length - 1; i >= 0; i--)
                            ret[i] = ParseBoolArr(outs[i]);
                        return ret;
                    }
                case "byte[][]":
                    {
                        string[] outs = value.Split('|');
                        byte[][] ret = new byte[outs.Length][];
                        for (int i = outs.Length - 1; i >= 0; i--)
                            ret[i] = ParseByteArr(outs[i]);
                        return ret;
                    }
                case "char[][]":
                    {
                        string[] outs = value.Split('|');
                        char[][] ret = new char[outs.Length][];
                        for (int i = outs.Length - 1; i >= 0; i--)
                            ret[i] = ParseCharArr(outs[i]);
                        return ret;
                    }
                case "short[][]":
                    {
                        string[] outs = value.Split('|');
                        short[][] ret = new short[outs.Length][];
                        for (int i = outs.Length - 1; i >= 0; i--)
                            ret[i] = ParseShortArr(outs[i]);
                        return ret;
                    }
                case "int[][]":
                    {
                        string[] outs = value.Split('|');
                        int[][] ret = new int[outs.Length][];
                        for (int i = outs.Length - 1; i >= 0; i--)
                            ret[i] = ParseIntArr(outs[i]);
                        return ret;
                    }
                case "float[][]":
                    {
                        string[] outs = value.Split('|');
                        float[][] ret = new float[outs.Length][];
                        for (int i = outs.Length - 1; i >= 0; i--)
                            ret[i] = ParseFloatArr(outs[i]);
                        return ret;
                    }
                case "long[][]":
                    {
                        string[] outs = value.Split('|');
                        long[][] ret = new long[outs.Length][];
                        for (int i = outs.Length - 1; i >= 0; i--)
                            ret[i] = ParseLongArr(outs[i]);
                        return ret;
                    }
                case "double[][]":
                    {
                        string[] outs = value.Split('|');
                        double[][] ret = new double[outs.Length][];
                        for (int i = outs.Length - 1; i >= 0; i--)
                            ret[i] = ParseDoubleArr(outs[i]);
                        return ret;
                    }
                case "string[][]":
                    {
                        string[] outs = value.Split('|');
                        string[][] ret = new string[outs.Length][];
                        // Empty rows are kept as well, so "a||b" yields three rows, the middle one
                        // being {""}.
                        for (int i = outs.Length - 1; i >= 0; i--)
                            ret[i] = outs[i].Split(',');
                        return ret;
                    }
                default:
                    {
                        // Unrecognised type names, for example a ushort[][] column, yield null
                        // instead of throwing.
                        return null;
                    }
            }
        }

        /// <summary>
        /// Only the exact strings "TRUE", "true" and "1" are true; "True", "yes", "0", "" and any
        /// other text, including padded values, give false rather than an error.
        /// </summary>
        public static bool ParseBool(string value)
        {
            return ("TRUE" == value || "true" == value || "1" == value) ? true : false;
        }

        public static bool[] ParseBoolArr(string value)
        {
            // Elements are not trimmed, so "true, true" passes " true" to ParseBool and gets false
            // for the second element.
            string[] values = value.Split(',');
            bool[] ret = new bool[values.Length];
            for (int i = values.Length - 1; i >= 0; i--)
                ret[i] = ParseBool(values[i]);
            return ret;
        }

        public static byte[] ParseByteArr(string value)
        {
            // An empty string still splits into one empty element, so "" as byte[] throws
            // FormatException instead of returning an empty array; the same holds for every
            // numeric array parser here.
            string[] values = value.Split(',');
            byte[] ret = new byte[values.Length];
            for (int i = values.Length - 1; i >= 0; i--)
                ret[i] = byte.Parse(values[i]);
            return ret;
        }

        public static char[] ParseCharArr(string value)
        {
            string[] values = value.Split(',');
            char[] ret = new char[values.Length];
            // char.Parse requires each element to be exactly one character, so "ab,c" throws while
            // "a,b" gives {'a','b'}.
            for (int i = values.Length - 1; i >= 0; i--)
                ret[i] = char.Parse(values[i]);
            return ret;
        }

        public static short[] ParseShortArr(string value)
        {
            string[] values = value.Split(',');
            short[] ret = new short[values.Length];
            for (int i = values.Length - 1; i >= 0; i--)
                ret[i] = short.Parse(values[i]);
            return ret;
        }

        public static ushort[] ParseUShortArr(string value)
        {
            string[] values = value.Split(',');
            // Values outside 0..65535 throw OverflowException, as do out-of-range values for the
            // other fixed-size types.
            ushort[] ret = new ushort[values.Length];
            for (int i = values.Length - 1; i >= 0; i--)
                ret[i] = ushort.Parse(values[i]);
            return ret;
        }

        public static int[] ParseIntArr(string value)
        {
            string[] values = value.Split(',');
            int[] ret = new int[values.Length];
            for (int i = values.Length - 1; i >= 0; i--)
                ret[i] = int.Parse(values[i]);
            return ret;
        }

        public static float[] ParseFloatArr(string value)
        {
            string[] values = value.Split(',');
            float[] ret = new float[values.Length];
            for (int i = values.Length - 1; i >= 0; i--)
                ret[i] = float.Parse(values[i], CultureInfo.InvariantCulture);
            return ret;
        }

        public static long[] ParseLongArr(string value)
        {
            string[] values = value.Split(',');
            long[] ret = new long[values.Length];
            for (int i = values.Length - 1; i >= 0; i--)
                ret[i] = long.Parse(values[i]);
            return ret;
        }

        public static double[] ParseDoubleArr(string value)
        {
            string[] values = value.Split(',');
            double[] ret = new double[values.Length];
            for (int i = values.Length - 1; i >= 0; i--)
                ret[i] = double.Parse(values[i], CultureInfo.InvariantCulture);
            return ret;
        }
    }
}
