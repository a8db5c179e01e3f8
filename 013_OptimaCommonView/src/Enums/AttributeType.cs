using Optima.Common.Resources;

namespace Optima.Common.View.Enums
{
	/// <summary>
	/// Typ atrybutu.
	/// </summary>
	public enum AttributeType : int
	{
		/// <summary>
		/// Tekst.
		/// </summary>
    [AttributedResourceKey(ResourceId.Text)]
		Text = 2,

		/// <summary>
		/// Proste wyliczenie.
		/// </summary>
    [AttributedResourceKey(ResourceId.Enumeration)]
		List = 4,

		/// <summary>
		/// Lista ze słownika.
		/// </summary>
    [AttributedResourceKey(ResourceId.List)]
		SQLList = 5,

		/// <summary>
		/// Lista ze słownika (wyszukiwarka).
		/// </summary>
    [AttributedResourceKey(ResourceId.BRlist)]
		SQLBRList = 9,

		/// <summary>
		/// Konfiguracja ze słownika.
		/// </summary>
    [AttributedResourceKey(ResourceId.ListConfiguration)]
		SQLConfig = 7,
	
		/// <summary>
		/// Firma ze słownika.
		/// </summary>
    [AttributedResourceKey(ResourceId.Company)]
		SQLCompany = 8
	}

}
