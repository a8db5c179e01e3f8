/*
 * Immutable margins for four sides; the constructor takes them in bottom, left, right, top order
 * and stores them without checks.
 */
namespace Dalnerix.BI.sPrint.Integration.Models
{
    public class MarginInfo
    {
        public MarginInfo(int bottom, int left, int right, int top)
        {
            Bottom = bottom;
            Left = left;
            Right = right;
            Top = top;
        }

        public int Bottom { get; }
        public int Left { get; }
        public int Right { get; }
        public int Top { get; }
    }
}
