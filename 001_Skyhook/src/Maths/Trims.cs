namespace Skyhook.Maths
{
    public static class Trims
    {
        /// <summary>
        /// Clamps value into min..max, both inclusive.
        /// </summary>
        public static int Trim(int value, int min, int max)
        {
            if (value < min)
                return min;
            if (value > max)
                return max;
            return value;
        }
    }
}
