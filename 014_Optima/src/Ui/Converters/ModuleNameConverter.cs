/*
 * Gives a string property a fixed list of module names as suggested values, so an editor such as a
 * property grid can show a drop-down and still accept any typed text.
 */
using System.ComponentModel;

namespace Ui.Converters
{
	internal class ModuleNameConverter : StringConverter
	{
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return ModuleNameConverter.standardValues;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Returning false lets the property take names that are not in the list.
			return false;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		static ModuleNameConverter()
		{
			ModuleNameConverter.moduleNames = new string[]
			{
				"Dictionaries",
				"Filters",
				"FenvoVex",
				"KasaBank",
				"Ksiegowosc",
				"Logistyka",
				"SrodkiTrwale"
			};
			// Built once in the static constructor and shared by every instance.
			ModuleNameConverter.standardValues = new TypeConverter.StandardValuesCollection(ModuleNameConverter.moduleNames);
		}

		[Localizable(false)]
		private static readonly string[] moduleNames;

		private static readonly TypeConverter.StandardValuesCollection standardValues;
	}
}
