// SkinDefaults: the skin names ViewContext and ApplicationInitializer start with. It was missing from
// the first commit; written from those callers. The CIV flag picks DefaultSkinCiv, and since CIV start-up
// registers no flattened skins (ApplicationInitializer.OptimaCiv), neither default is a flat skin.
namespace Optima.Common.View.WinForms
{
	public static class SkinDefaults
	{
		[System.ComponentModel.Localizable(false)]
		public const string DefaultSkin = "Office 2016 Colorful";

		[System.ComponentModel.Localizable(false)]
		public const string DefaultSkinCiv = "Office 2016 Colorful";
	}
}
