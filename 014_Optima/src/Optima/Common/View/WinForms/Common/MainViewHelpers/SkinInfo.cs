using DevExpress.LookAndFeel;

namespace Optima.Common.View.WinForms.Common.MainViewHelpers
{
    /// <summary>
    /// Informacje o skórkach.
    /// </summary>
    public static class SkinInfo
    {
        /// <summary>
        /// Wskazuje, czy określona skórka jest nieobramowaną skórką Flat.
        /// </summary>
        public static bool IsFlatSkin(string skinName)
        {
            // The comparison is exact and case-sensitive, so "flat" or null returns false.
            return skinName == "Flat" || skinName == "UltraFlat";
        }
    }
}
