using System;
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    /// <summary>
    /// Klasa służąca do sortowania albo porównywania informacji o kolumnach
    /// </summary>
    public class ColumnViewItemComparer : IComparer<ColumnViewItem>
    {
        #region Public methods

        /// <summary>
        /// Metoda służąca do porównania kolumn
        /// </summary>
        /// <param name="x">Element pierwszy</param>
        /// <param name="y">Element drugi</param>
        /// <returns>Określa względną wartość dwóch obiektów ColumnViewItem</returns>
        public int Compare(ColumnViewItem x, ColumnViewItem y)
        {
            // The sort order is: view id, then non-user columns before user columns, then visible
            // index with -1 last, and finally caption among the -1 ones.
            if (x.ViewId < y.ViewId) return -1;
            if (x.ViewId > y.ViewId) return +1;
            if (!x.IsUserColumn && y.IsUserColumn) return -1;
            if (x.IsUserColumn && !y.IsUserColumn) return +1;
            // Uses string.CompareTo on Caption, so a null caption on x throws.
            if (x.VisibleIndex == -1 && y.VisibleIndex == -1) return x.Caption.CompareTo(y.Caption);
            if (x.VisibleIndex == -1) return +1;
            if (y.VisibleIndex == -1) return -1;
            if (x.VisibleIndex < y.VisibleIndex) return -1;
            // Equal visible indexes also return +1, so for that case the comparer never returns 0.
            return +1;
        }
        #endregion
    }
}
