/*
 * Stores an integer x/y pair and converts it to a System.Drawing Point.
 */
using System.Drawing;

namespace Geometry
{
    internal struct Coordinate
    {
        private int x;
        private int y;

        public Coordinate(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public int GetX()
        {
            return x;
        }

        /// <summary>
        /// Because this is a struct, calling SetX on a copy leaves the original value unchanged.
        /// </summary>
        public void SetX(int value)
        {
            x = value;
        }

        public int Y { get => y; set => y = value; }

        public Point ToPoint()
        {
            return new Point(x, y);
        }
    }
}
