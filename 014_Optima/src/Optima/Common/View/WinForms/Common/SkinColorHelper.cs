/*
 * Supplies a fixed grey for flat menu backgrounds and translates a system color into the common
 * skin of the default DevExpress look and feel.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using System.Drawing;

namespace Optima.Common.View.WinForms.Common
{
    public static class SkinColorHelper
    {
        public static Color FlatMenuBackColor => Color.FromArgb(129, 129, 129);

        public static Color GetSkinColor(Color systemColor)
        {
            var lookAndFeel = UserLookAndFeel.Default;
            var skin = CommonSkins.GetSkin(lookAndFeel);
            return skin.TranslateColor(systemColor);
        }
    }
}
