// Stand-in of the Unity engine written for this project: UnityEngine.Random over System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random s_Random = new System.Random();

        // In [0, 1].
        public static float value
        {
            get { return (float)s_Random.NextDouble(); }
        }

        // In [min, max].
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)s_Random.NextDouble();
        }

        // In [min, max), and min when the range is empty.
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return s_Random.Next(min, max);
            }
            return min == max ? min : s_Random.Next(max + 1, min + 1);
        }
    }
}
