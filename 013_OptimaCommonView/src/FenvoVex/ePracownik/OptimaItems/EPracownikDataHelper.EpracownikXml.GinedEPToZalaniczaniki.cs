/*
 * Turns one application-attachment row of a data reader into an Itm XML element of five columns,
 * and reads the row's RAZ_Id key, giving 0 when that column is null.
 */
using System.ComponentModel;
using System.Data;
using System.Xml.Linq;

namespace Optima.Common.View.FenvoVex.ePracownik.OptimaItems
{
	/// <summary>
	/// Konwersja rekordów załączników aplikacji do XML.
	/// </summary>
	internal class ZalacznikiAplikacjiConversion : Literals
	{
		[Localizable(false)]
		public static string PoleId = "RAZ_Id";

		public static int PobierzIdZRekordu(IDataReader reader)
		{
			int id = reader.GetOrdinal(PoleId);
			if (!reader.IsDBNull(id))
			{
				return reader.GetInt32(id);
			}

			// A null key gives 0, which never raises the maximum id tracked by the calling loop.
			return 0;
		}

		public static XElement PobierzZalacznikAplikacjiZRekordu(IDataReader reader)
		{
			return new XElement("Itm"
				, GetInt32("RAZ_RapId", reader) // Id załacznika
				, GetString("RAZ_Nazwa", reader) // nazwa
				, GetInt32("RAZ_Rozmiar", reader) // Rozmiar
				, GetString("RAZ_Rozszerzenie", reader) // Rozszerzenie
				, GetBase64String("RAZ_Zalacznik", reader)); // zalacznik
		}
	}
}
