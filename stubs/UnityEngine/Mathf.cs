// Stand-in for Unity's Mathf: Clamp as Unity does it (below min gives min, else above max gives max) and Abs.
namespace UnityEngine
{
    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            if (value < min)
            {
                return min;
            }
            return value > max ? max : value;
        }

        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
            {
                return min;
            }
            return value > max ? max : value;
        }

        public static int Abs(int value)
        {
            return System.Math.Abs(value);
        }
    }
}
