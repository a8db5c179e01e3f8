/*
 * Orders WinForms controls for sorting, either by Text ascending or descending, or by position:
 * column-first (X, then Y) or row-first (Y, then X).
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure.Comparers
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class TextComparer : IComparer<Control>
    {
        /// <summary>
        /// String.CompareTo compares using the current culture, so the order follows culture rules
        /// rather than raw character codes.
        /// </summary>
        public int Compare(Control x, Control y) { return x.Text.CompareTo(y.Text); }
    }

    public class LeftToRightComparer : IComparer<Control>
    {
        public int Compare(Control a, Control b)
        {
            int ax = a.Location.X;
            int bx = b.Location.X;
            if (ax < bx) return -1;
            if (ax > bx) return 1;

            // When X ties, Y breaks the tie, so controls in one column sort top to bottom.
            return a.Location.Y < b.Location.Y ? -1 : a.Location.Y == b.Location.Y ? 0 : 1;
        }
    }

    public class TopDownComparer : IComparer<Control>
    {
        public int Compare(Control a, Control b)
        {
            int ay = a.Location.Y;
            int by = b.Location.Y;
            if (ay < by) return -1;
            if (ay > by) return 1;

            // When Y ties, X breaks the tie, so controls on one row sort left to right.
            return a.Location.X < b.Location.X ? -1 : a.Location.X == b.Location.X ? 0 : 1;
        }
    }

    public class TextReverseComparer : IComparer<Control>
    {
        /// <summary>
        /// Swapping the arguments gives descending text order.
        /// </summary>
        public int Compare(Control x, Control y) { return y.Text.CompareTo(x.Text); }
    }
}
