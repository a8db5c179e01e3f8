// Stands in for DevExpress.Utils.DXColor and DevExpress.LookAndFeel.DXSkinColors: named colours the screens read
// (no skin engine: the skin's fore colours are the system's).
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>The named colours the code asks for, as System.Drawing colours.</summary>
    public static class DXColor
    {
        public static Color Black => Color.Black;
        public static Color Blue => Color.Blue;
        public static Color Brown => Color.Brown;
        public static Color Gray => Color.Gray;
        public static Color Green => Color.Green;
        public static Color Red => Color.Red;
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>The colours of the active skin, by meaning.</summary>
    public static class DXSkinColors
    {
        public static class ForeColors
        {
            public static Color ControlText => SystemColors.ControlText;
            public static Color Information => Color.RoyalBlue;
            public static Color Warning => Color.DarkOrange;
            public static Color Critical => Color.Red;
        }
    }
}
