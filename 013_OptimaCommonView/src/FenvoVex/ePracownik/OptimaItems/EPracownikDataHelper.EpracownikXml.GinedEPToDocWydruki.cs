using System.ComponentModel;
using System.Data;
using System.Xml.Linq;

namespace Optima.Common.View.FenvoVex.ePracownik.OptimaItems
{
	/// <summary>
	/// Konwersja rekordów wydruków do XML.
	/// </summary>
	internal class WydrukiConversion : Literals
	{
		[Localizable(false)]
		public static string PoleIdOpt = "WdkEId_OPT";
		[Localizable(false)]
		public static string PoleSyncId = "Sync_ID";

		/// <summary>
		/// A full sync uses WdkEId_OPT and an incremental sync uses Sync_ID; a NULL gives 0, which
		/// never raises the package maximum.
		/// </summary>
		public static int PobierzIdZRekordu(IDataReader reader, bool czyPelnaSynchronizacja)
		{
			int id = reader.GetOrdinal(czyPelnaSynchronizacja ? PoleIdOpt : PoleSyncId);
			if (!reader.IsDBNull(id))
			{
				return reader.GetInt32(id);
			}

			return 0;
		}

		public static XElement PobierzWydrukZRekordu(IDataReader reader)
		{
			// Each printout carries its binary content as Base64, which is why packages are capped
			// at 1024 rows.
			return new XElement("Itm"
				, GetInt32("Sync_ID", reader) // Służy synchronizacji
				, GetChar("Akcja", reader) // Służy synchronizacji
				, GetInt32("WdkEId_OPT", reader) // Służy synchronizacji
				, GetInt32("WdkE_WdkEId", reader) // Id w bazie
				, GetInt32("WdKE_ProcId", reader) // Wartość techniczna
				, GetInt32("WdKE_ObjId", reader) // Wartość techniczna
				, GetDateTime("WdKE_ObjDate", reader) // Wartość techniczna
				, GetInt32("WdKE_ObjSubjectId", reader) // Wartość techniczna
				, GetInt32("WdKE_ObjSubjectType", reader) // Wartość techniczna
				, GetDateTime("WdKE_PrnDate", reader) // Wartość techniczna
				, GetBase64String("WdKE_PrnContent", reader) // Wydruk (zawartość binarna)
				, GetInt32("WdKE_PrnContentLen", reader) // Rozmiar wydruku
				, GetString("WdKE_ObjDescription", reader) // Opis (Wartość techniczna)
				, GetString("WdKE_ObjName", reader) // Wartość techniczna
				, GetString("WdKE_PrnFileName", reader) // Nazwa pliku wdruku
				, GetString("WdKE_ProcName", reader) // Wartość techniczna
				, GetString("WdKE_PrnName", reader) // Wartość techniczna
				, GetInt32("WdkE_PrnId", reader) // Wartość techniczna
				, GetInt32("WdKE_ePracownik", reader) // Przeznaczenie wydruku dla ePracownika
				, GetDateTime("WdKE_ePracownikDate", reader)); // Data udostepnienia wydruku (dla ePracownika)
		}
	}
}
