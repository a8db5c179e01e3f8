/*
 * Holds a mutable pair of integer screen coordinates, read and written through accessor methods
 * for X and a property for Y, and converts them to a System.Drawing.Point.
 */
using System.Drawing;
using System.Security;

namespace Geometry
{
    internal struct ScreenPoint
    {
        private int m_x;
        private int m_y;
        public ScreenPoint(int x, int y)
        {
            m_x = x;
            m_y = y;
        }

        public int GetPointX() { return m_x; }
        public void SetPointX(int x) { m_x = x; }
        public int Y { get { return m_y; } set { m_y = value; } }

        public Point ToPoint()
        {
            return new Point(m_x, m_y);
        }

    }
}
