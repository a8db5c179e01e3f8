namespace Optima.Common.Helpers
{
    using System;

    public static class ComparableExtensions
    {
        public static bool Between<T>(this T arg, T min, T max) where T : IComparable<T>
        {
            // Inclusive on both ends: 5.Between(1, 5) is true. The test uses > -1 and < 1, not the
            // sign, so it depends on CompareTo returning exactly -1, 0 or 1.
            return arg.CompareTo(min) > -1 && arg.CompareTo(max) < 1;
        }

        /// <summary>
        /// Clamps arg into [min, max]: 7 with 1..5 gives 5, and 0 gives 1. The checks use only
        /// the sign of CompareTo, so a comparer returning any magnitude is handled.
        /// </summary>
        public static T Normalize<T>(this T arg, T min, T max) where T : IComparable<T>
        {
            if (arg.CompareTo(min) < 0)
            {
                return min;
            }
            if (arg.CompareTo(max) <= 0)
            {
                return arg;
            }
            return max;
        }
    }
}
