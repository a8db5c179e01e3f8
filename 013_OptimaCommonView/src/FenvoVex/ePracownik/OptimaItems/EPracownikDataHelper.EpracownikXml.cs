using System.ComponentModel;
using System.Data;
using System.Xml.Linq;

namespace Optima.Common.View.FenvoVex.ePracownik.OptimaItems
{
	/// <summary>
	/// Konwersja rekordów zdjęć pracowników do XML.
	/// </summary>
	internal class ZdjeciaConversion : Literals
	{
		[Localizable(false)]
		public static string DXY_DtyID_OPT_Logic = "DabId_OPT";
		[Localizable(false)]
		public static string DY_ByteArrayId = "Sync_ID";

		/// <summary>
		/// A full sync takes the id from the DabId_OPT column and an incremental sync from Sync_ID;
		/// a NULL gives 0.
		/// </summary>
		public static int PobierzIdZZdjecia(IDataReader reader, bool czyPelnaSynchronizacja)
		{
			int id = reader.GetOrdinal(czyPelnaSynchronizacja ? DXY_DtyID_OPT_Logic : DY_ByteArrayId);
			if (!reader.IsDBNull(id))
			{
				return reader.GetInt32(id);
			}

			return 0;
		}

		public static XElement PobierzZdjecieZRekordu(IDataReader reader)
		{
			// Element names come from the column names, and the receiving side reads items by
			// these names.
			return new XElement("Itm"
				, GetInt32("Sync_ID", reader) // Służy synchronizacji
				, GetChar("Akcja", reader) // Służy synchronizacji
				, GetInt32("DabId_OPT", reader) // Służy synchronizacji
				, GetInt32("DAB_DABID", reader) // Id w bazie epracownika
				, GetBase64String("DAB_Wartosc", reader) // Zdjęcie (zawartość binarna)
				, GetInt32("DAB_RozmiarWartosci", reader) // Rozmiar zdjęcia
				, GetString("DAB_NazwaPliku", reader) // Nazwa pliku zdjęcia
				, GetString("DAB_Rozszerzenie", reader) // Rozszerzenie zdjęcia
				, GetInt32("DAB_StaZalId", reader) // Skojarzenie załacznika bazy danych
				, GetDateTime("DAB_TS_Zal", reader) // TS załacznika
				, GetInt32("DAB_StaModId", reader) // Skojarzenie załacznika bazy danych
				, GetDateTime("DAB_TS_Mod", reader)); // TS zdjęcia
		}
	}
}
