using System.Data;

namespace Optima.Common.View.FenvoVex.ePracownik.OptimaItems
{
	/// <summary>
	/// Odczyt rekordu z XML i typem.
	/// </summary>
	internal class XmlTypConversion
	{
		/// <summary>
		/// Both columns are read as non-null strings; a NULL value in either column makes GetString
		/// throw.
		/// </summary>
		public static XmlTyp PobierzXmlTypZRekordu(IDataReader reader)
		{
			return new XmlTyp(
				reader.GetString(reader.GetOrdinal("xml")),
				reader.GetString(reader.GetOrdinal("Typ")));
		}
	}
}
