/*
 * Filters the DevExpress skin manager's registered skins against a fixed exclusion list and
 * exposes name lists and a per-skin color for other code to look up; names match by exact,
 * case-sensitive comparison.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Skins;

namespace Optima.Common.View.WinForms
{
    public static class SkinManagerExtensions
    {
		[System.ComponentModel.Localizable(false)]
		private static readonly string[] SkinsWithoutSupport = new string[] {
			"Pumpkin",
			"Dark Side",
			"Darkroom",
			"High Contrast",
			"Sharp Plus",
			"Seven",
			"Seven Classic",
			"WXI"
		};

        public static IEnumerable<DevExpress.Skins.SkinContainer> GetSupportedSkins(this DevExpress.Skins.SkinManager manager)
        {
            // OfType drops entries that are not SkinContainer; the query is lazy, so each
            // enumeration rereads manager.Skins.
            return manager.Skins.OfType<SkinContainer>().
                Where(s => !SkinsWithoutSupport.Contains(s.SkinName));
        }

		[System.ComponentModel.Localizable(false)]
		public static readonly string[] OpaqueGroupCheckboxSkins = new string[] {
			"Metropolis",
			"Metropolis Dark",
			"VS2010",
			"Visual Studio 2013 Blue",
			"Visual Studio 2013 Light",
			"Visual Studio 2013 Dark",
			"Office 2013",
			"Office 2013 Dark Gray",
			"Office 2013 Light Gray",
			"Office 2016 Colorful",
			"Office 2016 Dark",
			"Office 2016 Black",
		};

		/// <summary>
		/// Alpha 0xFF makes the color fully opaque; each channel is 254, one step below white.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		public static readonly IDictionary<string, Color> CustomBackColorSkins = new Dictionary<string, Color>
		{
			{ "Stardust" , Color.FromArgb(0xFF, 0xFE, 0xFE, 0xFE) }
		};
	}
}
