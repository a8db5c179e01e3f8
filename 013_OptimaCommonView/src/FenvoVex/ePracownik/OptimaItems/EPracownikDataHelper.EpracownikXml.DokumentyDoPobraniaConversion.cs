using System.ComponentModel;
using System.Data;
using System.Xml.Linq;

namespace Optima.Common.View.FenvoVex.ePracownik.OptimaItems
{
	/// <summary>
	/// Konwersja rekordów dokumentów do pobrania do XML.
	/// </summary>
	internal class DokumentyDoPobraniaConversion : Literals
	{
		[Localizable(false)]
		public static string PoleId = "DDP_Id";

		/// <summary>
		/// The id is the same in both sync modes; a NULL returns 0.
		/// </summary>
		public static int PobierzIdZRekordu(IDataReader reader)
		{
			int id = reader.GetOrdinal(PoleId);
			if (!reader.IsDBNull(id))
			{
				return reader.GetInt32(id);
			}

			return 0;
		}

		public static XElement PobierzDokumentDoPobraniaZRekordu(IDataReader reader)
		{
			// The item holds no DDP_Id element, so the id is read separately for package tracking
			// only.
			return new XElement("Itm"
				, GetString("DDP_Nazwa", reader) // Nazwa
				, GetInt32("DDP_ObszarId", reader) // Obszar
				, GetBoolean("DDP_Udostepnienie", reader) // Udostępnienie
				, GetInt32("DDP_AddedBy_UZY_Id", reader) // Który operator pozycję dodał
				, GetDateTime("DDP_AddedDatetime", reader) // Kiedy została dodana
				, GetInt32("DDP_ModifiedBy_UZY_Id", reader) // Który operator pozycję zmodyfikował
				, GetDateTime("DDP_ModifiedDatetime", reader) // Kiedy została zmodyfikowana
				, GetBase64String("DDP_Plik", reader) // Plik (zawartość binarna)
				, GetInt32("DDP_PlikRozmiar", reader) // Rozmiar pliku
				, GetInt32("DDP_CNT_ID", reader) // Id kontrahenta
				, GetString("DDP_PlikNazwa", reader) // Nazwa załączonego pliku
				, GetBoolean("DDP_ZPodcentrami", reader) // ZPodcentrami
				, GetString("DDP_PlikRozszerzenie", reader)); // Rozszerzenie załączonego pliku
		}
	}
}
