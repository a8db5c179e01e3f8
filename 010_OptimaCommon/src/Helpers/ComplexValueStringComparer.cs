namespace Optima.Common.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class ComplexValueStringComparer : IComparer<IComplexValue>
    {
        /// <summary>
        /// Compares case-insensitively by the current culture's text. When texts tie, active sorts
        /// before inactive. A null Value compares as empty text.
        /// </summary>
        public int Compare(IComplexValue x, IComplexValue y)
        {
            if (x.Value.IsNullOrDBNull() && y.Value.IsNullOrDBNull())
            {
                return 0;
            }
            string textX = x.Value.IsNullOrDBNull() ? string.Empty : x.Value.ToString();
            string textY = y.Value.IsNullOrDBNull() ? string.Empty : y.Value.ToString();
            int num = CultureInfo.CurrentCulture.CompareInfo.Compare(textX, textY, CompareOptions.IgnoreCase);
            if (num == 0)
            {
                // The arguments are swapped so that true ranks first.
                return y.Active.CompareTo(x.Active);
            }
            return num;
        }
    }
}
