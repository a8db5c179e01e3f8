using System;

namespace Optima.Common.View.WinForms.Design
{
	/// <summary>
	/// Stands in for the program's encoder of non-localizable resource values (declared nowhere in the sources). The
	/// designer writes column field names and format strings through it in a hidden form; that form is the program's
	/// own string hiding, so it is not written here (house rule): both directions refuse. Only the designer's type
	/// converter (OpDropDownGridColumnInfoTypeConverter) reads the encoded properties.
	/// </summary>
	public static class ResxHelper
	{
		public static string EncodeNonLocalizableResource(string value)
		{
			throw new NotSupportedException("Hidden resource encoding is not available.");
		}

		public static string DecodeNonLocalizableResource(string value)
		{
			throw new NotSupportedException("Hidden resource encoding is not available.");
		}
	}
}
