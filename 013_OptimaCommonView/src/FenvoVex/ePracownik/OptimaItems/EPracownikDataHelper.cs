using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Xml.Linq;
using log4net;
using Optima.Common.DataAccess;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.log4netExtensions;
using Optima.Common.Logic;
using OP_DBIMPLib;

namespace Optima.Common.View.FenvoVex.ePracownik.OptimaItems
{
	/// <summary>
	/// Reads and writes version values in cdn.SystemCDN, detects cooperation with the linked XL
	/// database, and moves sync data to and from the EP_SyncFramework stored procedures.
	/// </summary>
	public class EPracownikDataHelper
	{
		private readonly IDataContext _data;
		private readonly OptimaContext _appli;
		/// <summary>
		/// Configuration path whose integer value selects how the XL version is read; the value 2
		/// means through the DBImp.ImportXL2 COM object.
		/// </summary>
		private const string _parametrTypPolaczeniaXl = @"\firma\Płace\Parametry\Connection type XL";
		private const string _parametrPolaczenieXl = @"\firma\Płace\Parametry\Connection string XL";

		[Localizable(false)]
		private string _wersjaXl;

		public EPracownikDataHelper(OptimaContext optimaContext)
		{
			// "#" marks the XL version as not yet read, so an empty string can be cached as a real
			// result and is not queried again.
			_wersjaXl = "#";
			_appli = optimaContext;
			_data = optimaContext.Data;
		}

		/// <summary>
		/// SystemCDN entry 1006 holds the ePracownik structure version; it is written by
		/// ZapiszWersjeStrukturyEPracownika.
		/// </summary>
		public int WersjaStrukturyEP => this.GetSystemCdnValue(1006).ToInt();

		public string WersjaOptimy => this.GetSystemCdnValue(3);

		public string WersjaXl
		{
			get
			{
				// The first read fills the cache; later reads return the cached value even if the
				// configuration has changed since.
				if (_wersjaXl.Equals("#"))
				{
					_wersjaXl = this.GetWersjaXlFromBuffer();
				}
				return _wersjaXl;
			}
		}

		/// <summary>
		/// SystemCDN entry 1007 holds the XL variant of the structure version; it is written by
		/// ZapiszWersjeStrukturyEPracownikaXl.
		/// </summary>
		public int WersjaStrukturyEPXl => this.GetSystemCdnValue(1007).ToInt();

		public string OptimaWersja
		{
			get
			{
				// The cast to object forces a reference comparison, so any overloaded == on the
				// context type is not used.
				if ((object)_data == null)
				{
					return string.Empty;
				}
				// This reads CDN.KonfigCDN, a different table from the one GetSystemCdnValue(3)
				// reads for WersjaOptimy.
				string sql = "SELECT SYK_Wartosc FROM CDN.KonfigCDN WHERE SYK_ID=3";
				return _data.SqlUtils.GetSqlString(sql, true);
			}
		}

		public string XlWersja
		{
			get
			{
				// Both locals keep safe defaults, so an exception below leaves the helper
				// reporting no XL cooperation instead of failing.
				bool spolpracaXL = false;
				string wersjaXl = string.Empty;

				try
				{
					spolpracaXL = this.SprawdzCzyWspolpracaZXl();
					// This always queries again and refreshes the cache, unlike the WersjaXl
					// getter, which reads only once.
					wersjaXl = _wersjaXl = this.GetWersjaXlFromBuffer();
				}
				catch (Exception e)
				{
					LogManager.GetLogger(typeof(EPracownikDataHelper)).ErrorSpec("XlWersja", e);
				}
				// Cooperation is switched on but no version could be read, which is treated as a
				// broken connection to XL.
				if (spolpracaXL && wersjaXl.IsNullOrEmpty())
				{
					LogManager.GetLogger(typeof(EPracownikDataHelper)).Info("XlWersja:  " + spolpracaXL + " | " + wersjaXl);
					throw new OptimaMessageException(OptimaMessageId.EPracownikImportConnectionError);
				}

				if (!spolpracaXL)
				{
					return string.Empty;
				}

				// The cache was refreshed just above, so this returns the value read in this same
				// call.
				return WersjaXl;
			}
		}

		/// <summary>
		/// pobiera wartość o podanym id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		private string GetSystemCdnValue(int id)
		{
			// The id is an int, so concatenating it into the SQL cannot inject text.
			string sql = "SELECT SYS_Wartosc FROM cdn.SystemCDN WHERE SYS_ID = " + id;
			return _data.SqlUtils.GetSqlString(sql, false);
		}

		/// <summary>
		/// Update systemcdn value
		/// </summary>
		/// <param name="id"></param>
		/// <param name="value"></param>
		[Localizable(false)]
		public void UpdateSystemCdnValue(int id, string value)
		{
			var sql = new StringBuilder();
			// An upsert: a missing row is created, so callers do not need to seed the entry
			// beforehand.
			sql.AppendLine("IF EXISTS(SELECT SYS_Wartosc FROM cdn.SystemCDN WHERE SYS_ID = @id)");
			sql.AppendLine("  UPDATE cdn.SystemCDN SET SYS_Wartosc = @value WHERE SYS_ID = @id ");
			sql.AppendLine("ELSE ");
			sql.AppendLine("  INSERT INTO [CDN].[SystemCDN] ([SYS_ID],[SYS_Wartosc])   VALUES (@id, @value)");

			_data.SqlUtils.ExecuteSqlQuery(sql.ToString(),
				new[]
				{
					new SqlParameter("@id", SqlDbType.Int) {Value = id},
					new SqlParameter("@value", SqlDbType.VarChar) {Value = value}
				});
		}

		/// <summary>
		/// Metoda sprawdza, czy współpracujemy z Optimą XL (sprawdza parametr konfiguracyjny "Współpraca z XL" w CFW_CfkId)
		/// </summary>
		/// <returns></returns>
		public bool SprawdzCzyWspolpracaZXl()
		{
			string sql = @"SELECT TOP 1 CFW_Wartosc FROM CDN.CfgWartosci 
             JOIN CDN.CfgKlucze ON CFK_CfkId = CFW_CfkId WHERE CFK_Nazwa LIKE  'Współpraca z XL'";

			var spolpracaXl = _data.SqlUtils.GetSqlString(sql.ToString(), false);

			// Only the exact text "1" counts as cooperation; a missing row, an empty value or any
			// other value gives false.
			return !string.IsNullOrEmpty(spolpracaXl) && spolpracaXl == "1";
		}

		/// <summary>
		/// metoda pobiera z par konfigurac nazwę serwera bazy XL
		/// </summary>
		/// <returns></returns>
		[Localizable(false)]
		public string BazaXlPobierzHost()
		{
			var sql = new StringBuilder();
			sql.AppendLine(@"SELECT w.CFW_Wartosc FROM   [CDN].[CfgKlucze] k");
			sql.AppendLine(@"join CDN.CfgWartosci w on w.CFW_CfkId=k.CFK_CfkId");
			sql.AppendLine(@"WHERE  k.[CFK_Nazwa] = 'Serwer bazy XL'");
			return _data.SqlUtils.GetSqlString(sql.ToString(), false);
		}

		/// <summary>
		/// metoda pobiera z par konfigurac nazwę bazy danych XL
		/// </summary>
		/// <returns></returns>
		[Localizable(false)]
		public string BazaXlPobierzNazwe()
		{
			var sql = new StringBuilder();
			sql.AppendLine(@"SELECT w.CFW_Wartosc FROM   [CDN].[CfgKlucze] k");
			sql.AppendLine(@"join CDN.CfgWartosci w on w.CFW_CfkId=k.CFK_CfkId");
			sql.AppendLine(@"WHERE  k.[CFK_Nazwa] = 'Baza danych XL'");
			return _data.SqlUtils.GetSqlString(sql.ToString(), false);
		}

		/// <summary>
		/// metoda zwracajaca wersję XL z cdn systemCdn id 3
		/// jeżeli konfiguracja pozwala na uruchmienie dbimport pobiera wersję za jego pomocą,
		/// w przeciwnym razie pobiera nazwę serwera i nazwę bazy i odczytuje z nich wersję
		/// </summary>
		/// <returns></returns>
		private string GetWersjaXlFromBuffer()
		{
			// Without cooperation the version is an empty string, and the linked server is never
			// contacted.
			if (!this.SprawdzCzyWspolpracaZXl())
			{
				return string.Empty;
			}

			// Connection type 2 reads the version through the COM import object instead of a
			// cross-database query.
			if (_appli.ConfigAccess.GetDefaultCurrentIntValue(_parametrTypPolaczeniaXl) == 2)
			{
				var importXl2 = _appli.OptimaAccess.CreateSession().CreateObject<IImportXL2>("DBImp.ImportXL2");
				return importXl2.WersjaXL;
			}

			var host = this.BazaXlPobierzHost();
			var nazwa = this.BazaXlPobierzNazwe();
			// A missing host or database name would produce an invalid four-part name, so the
			// query is skipped.
			if (host.IsNullOrEmpty() || nazwa.IsNullOrEmpty())
			{
				return string.Empty;
			}

			// A closing bracket is doubled so that names survive inside [ ] quoting, for example a
			// host "a]b" becomes [a]]b].
			var sql = "SELECT TOP 1 SYS_Wartosc FROM [" + host.Replace("]", "]]") + "].[" + nazwa.Replace("]", "]]") + "].[CDN].[SystemCDN] WHERE [SYS_ID] = 3";
			return _data.SqlUtils.GetSqlString(sql, false);
		}


		/// <summary>
		/// Zapisuje numer wersji struktury ePracownika w bazie danych
		/// </summary>
		/// <param name="numerWersji">Version ePracownika</param>
		public void ZapiszWersjeStrukturyEPracownika(string numerWersji)
		{
			this.UpdateSystemCdnValue(1006, numerWersji);
		}

		/// <summary>
		/// Zapisuje numer wersji struktury ePracownika (XL) w bazie danych
		/// </summary>
		/// <param name="numerWersji">Version ePracownika</param>
		public void ZapiszWersjeStrukturyEPracownikaXl(string numerWersji)
		{
			this.UpdateSystemCdnValue(1007, numerWersji);
		}

		public void ZapiszPaczkeDanychTekstowych(string xml, bool ostatniaPaczka)
		{
			// A null or empty package is skipped, so the procedure is never called with an empty
			// xml value.
			if (String.IsNullOrEmpty(xml))
			{
				return;
			}

			_data.SqlUtils.ExecuteSqlProcedure("EP_SyncFramework.OP_ZapiszPaczkeDanychTekstowych"
				, new[]
					{
						new SqlParameter("@xml", SqlDbType.Xml) { Value = xml },
						new SqlParameter("@ostatniaPaczka", SqlDbType.Bit) { Value = ostatniaPaczka }
					}
			);
		}

		/// <summary>
		/// Zapisuje zestaw danych tekstowych do bazy danych.
		/// </summary>
		/// <param name="zestawDanych">Zestaw danych zmian tekstów</param>
		public void ZapiszDaneTekstowe(string zestawDanych)
		{
			// Only null is skipped; an empty string is still passed on to the procedure.
			if (zestawDanych == null)
			{
				return;
			}

			_data.SqlUtils.ExecuteSqlProcedure("EP_SyncFramework.OP_ZapiszDaneTekstowe", new[] { new SqlParameter("@xml", SqlDbType.Xml) { Value = zestawDanych } });
		}

		/// <summary>
		/// Zapisuje wszystkie binaria z XML do bazy danych.
		/// </summary>
		/// <param name="maxId"></param>
		/// <param name="maxSync"></param>
		/// <param name="syncMapa"></param>
		public void ZapiszDaneBinarneSyncedId(int maxId, int maxSync, string syncMapa, bool typ)
		{
			// A null map skips the call, and with it the maxId and maxSync markers are not stored
			// either.
			if (syncMapa == null)
			{
				return;
			}

			_data.SqlUtils.ExecuteSqlProcedure("EP_SyncFramework.OP_ZapiszDaneBinarneSyncedId",
				new[]
				{
					new SqlParameter("@id", SqlDbType.Int) { Value = maxId },
					new SqlParameter("@epSyncId", SqlDbType.Int) { Value = maxSync },
					new SqlParameter("@syncMapa", SqlDbType.Xml) { Value = syncMapa },
					new SqlParameter("@typ", SqlDbType.Bit) { Value = typ }
				}
			);
		}

		/// <summary>
		/// Pobiera z bazy XML zestawu danych tekstów po zmianie.
		/// </summary>
		/// <param name="czyPelnaSynchronizacja">flaga mówiąca czy zestaw danych ma być pelnym zestawem czy różnicowym ze 
		/// względu na datę modyfikacji.
		/// </param>
		/// <returns>Dane w postaci XML.</returns>
		public string PobierzDaneTekstowe(int czyPelnaSynchronizacja)
		{
			return _data.SqlUtils.GetSqlString("SELECT EP_SyncFramework.OP_FN_PobierzDaneTekstowe(@pelnaSynchronizacja)",
				new SqlParameter("@pelnaSynchronizacja", SqlDbType.SmallInt) { Value = czyPelnaSynchronizacja });
		}

		/// <summary>
		///     Pobiera z epracownika dane tekstowe do zapisu do Optima XL.
		/// </summary>
		/// <param name="czyPelnaSynchronizacja">Wskaźnik, czy to pełna synchronizacja.</param>
		/// <returns>Strumień zdarzeń bazodanowych przeznaczony do konsumpcji.</returns>
		public IDataReader PobierzDaneTekstoweXl(int czyPelnaSynchronizacja)
		{
			// The connection is not disposed here; it is closed when the caller disposes the
			// reader.
			var command = _data.CreateCompanyConnection().CreateCommand();
			command.CommandType = CommandType.StoredProcedure;
			command.CommandText = "EP_SyncFramework.XL_PobierzDaneTekstowe";
			command.Parameters.Add(new SqlParameter("@pelnaSynchronizacja", SqlDbType.SmallInt) { Value = czyPelnaSynchronizacja });
			return command.ExecuteReader(CommandBehavior.CloseConnection);
		}

		/// <summary>
		/// Pobiera z epracownika wszystkie dane tekstowe.
		/// </summary>
		/// <param name="pierwszaPelna"></param>
		/// <returns>Strumień zdarzeń bazodanowych przeznaczony do konsumpcji.</returns>
		public IDataReader PobierzPelneDaneTekstowe(bool pierwszaPelna)
		{
			var command = _data.CreateCompanyConnection().CreateCommand();
			command.CommandType = CommandType.StoredProcedure;
			command.CommandText = "EP_SyncFramework.OP_PobierzDaneTekstowe";
			command.Parameters.Add(new SqlParameter("@pierwszaPelna", SqlDbType.Bit) { Value = pierwszaPelna });
			return command.ExecuteReader(CommandBehavior.CloseConnection);
		}

		/// <summary>
		/// Reset synchronizacji
		/// </summary>
		public void ResetujSynchronizacje()
		{
			_data.SqlUtils.ExecuteSqlProcedure("EP_SyncFramework.OP_ResetujSynchronizacje");
		}

		/// <summary>
		/// Eksportuje konfigurację z bazy danych
		/// </summary>
		/// <param name="czyPelnaSynchronizacja">Flaga, że to pełna synchronizacja</param>
		/// <returns>Konfiguracja</returns>
		public string EksportujKonfiguracje(bool czyPelnaSynchronizacja)
		{
			var parameters = new SqlParameter("@pelnaSynchronizacja", SqlDbType.Bit) { Value = czyPelnaSynchronizacja };
			// The 0 is passed as the third argument of GetSqlString, after the same true flag that
			// OptimaWersja also uses.
			return _data.SqlUtils.GetSqlString("SELECT EP_SyncFramework.OP_FN_EksportujKonfiguracje(@pelnaSynchronizacja)", true, 0, parameters);
		}

		/// <summary>
		/// Pobranie danych binarnych w postaci zmian zdjęć pracowników do Xml.
		/// </summary>
		/// <param name="xml">Dokument XML wypełniany zmianami</param>
		/// <param name="czyPelnaSynchronizacja">Flaga, czy to pełna synchrnoizacja</param>
		/// <param name="startId">Element startowy (rozroczęcie paczki)</param>
		/// <returns>Wartość, do którego momentu dane zostały pobrane.</returns>
		public int PobierzZdjeciaDoXml(ref XDocument xml, bool czyPelnaSynchronizacja, int startId)
		{
			return PobierzWszystkieDaneToXml(ref xml, czyPelnaSynchronizacja, "EP_SyncFramework.OP_PobierzZdjecia", "<DaneBinarne><Itms></Itms></DaneBinarne>", "DaneBinarne", startId);
		}

		/// <summary>
		/// Pobranie danych binarnych w postaci wydruków do Xml.
		/// </summary>
		/// <param name="xml">Dokument XML wypełniany zmianami</param>
		/// <param name="czyPelnaSynchronizacja">Flaga, czy to pełna synchrnoizacja</param>
		/// <param name="startId">Element startowy (rozroczęcie paczki)</param>
		/// <returns>Wartość, do którego momentu dane zostały pobrane.</returns>
		public int PobierzWydrukiDoXml(ref XDocument xml, bool czyPelnaSynchronizacja, int startId)
		{
			return this.PobierzWszystkieDaneToXml(ref xml, czyPelnaSynchronizacja, "EP_SyncFramework.OP_PobierzWydruki", "<WdrKopieElektroniczne><Itms></Itms></WdrKopieElektroniczne>", "WdrKopieElektroniczne", startId);
		}

		/// <summary>
		/// Pobranie danych binarnych w postaci zmian zdjęć pracowników do Xml.
		/// </summary>
		/// <param name="xml">Dokument XML wypełniany zmianami</param>
		/// <param name="czyPelnaSynchronizacja">Flaga, czy to pełna synchrnoizacja</param>
		/// <param name="startId">Element startowy (rozroczęcie paczki)</param>
		/// <returns>Wartość, do którego momentu dane zostały pobrane.</returns>
		public int PobierzZdjeciaEpDoXml(ref XDocument xml, bool czyPelnaSynchronizacja, int startId)
		{
			return PobierzWszystkieDaneToXml(ref xml, czyPelnaSynchronizacja, "EP_SyncFramework.OP_PobierzZdjeciaEP", "<ZdjeciaEP><Itms></Itms></ZdjeciaEP>", "ZdjeciaEP", startId);
		}

		/// <summary>
		/// Pobranie danych binarnych w postaci dokumentów do pobrania do Xml.
		/// </summary>
		/// <param name="xml">Dokument XML wypełniany zmianami</param>
		/// <param name="czyPelnaSynchronizacja">Flaga, czy to pełna synchrnoizacja</param>
		/// <param name="startId">Element startowy (rozroczęcie paczki)</param>
		/// <returns>Wartość, do którego momentu dane zostały pobrane.</returns>
		public int PobierzDokumentyDoPobraniaDoXml(ref XDocument xml, bool czyPelnaSynchronizacja, int startId)
		{
			return PobierzWszystkieDaneToXml(ref xml, czyPelnaSynchronizacja, "EP_SyncFramework.OP_EksportujDokumentyDoPobrania", "<DokumentyDoPobrania><Itms></Itms></DokumentyDoPobrania>", "DokumentyDoPobrania", startId);
		}

		/// <summary>
		/// Pobiera zmiany załączników aplikacji od strony optimy do synchronizacji.
		/// </summary>
		/// <param name="xml">Paczka zmian do synchronizacji do epracownika</param>
		/// <param name="czyPelnaSynchronizacja">Flaga czy synchronizacja ma być pelna</param>
		/// <param name="startId">Element startowy (rozroczęcie paczki)</param>
		/// <returns>Wartość, do którego momentu dane zostały pobrane.</returns>
		public int PobierzZalacznikiAplikacjiDoXml(ref XDocument xml, bool czyPelnaSynchronizacja, int startId)
		{
			return PobierzWszystkieDaneToXml(ref xml, czyPelnaSynchronizacja, "EP_SyncFramework.OP_EksportujZalacznikiAplikacji", "<ZalacznikiAplikacji><Itms></Itms></ZalacznikiAplikacji>", "ZalacznikiAplikacji", startId);
		}

		/// <summary>
		/// Wykonanie skryptu za pomocą obiektu IMPORTXL2
		/// </summary>
		/// <param name="skrypt"></param>
		/// <returns></returns>
		public bool WykonajSkryptXL2(string skrypt)
		{
			IImportXL2 importXl2 = _appli.OptimaAccess.CreateSession().CreateObject<IImportXL2>(@"DBImp.ImportXL2");
			int result = importXl2.WykonajSkrypt(skrypt);
			// Only the results 0 and 1 count as success; anything outside that range is reported
			// as failure.
			if (result < 0 || result > 1)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Metoda pomocnicza do pobrania danych z procedury przechowywanej do XML.
		/// </summary>
		/// <param name="xml">Paczka XML, do której dodawane będą zmiany.</param>
		/// <param name="czyPelnaSynchronizacja">Flaga, czy to pełna synchronizacja</param>
		/// <param name="nazwaProcedury">Nazwa procedury przechowywanej z bazy</param>
		/// <param name="structure">Struktura, docelowej etykiety XML</param>
		/// <param name="nazwaEtykiety">Nazwa, docelowej etykiety XML</param>
		/// <param name="startId">Identyfikator, którym zakończono paczkę niekompletnych danych.</param>
		/// <returns>Zwróci maksymalną wartość, do której pobrano dane.</returns>
		[Localizable(false)]
		private int PobierzWszystkieDaneToXml(
			ref XDocument xml, bool czyPelnaSynchronizacja, string nazwaProcedury, string structure, string nazwaEtykiety, int startId)
		{
			int ret = 0;
			// A document without a root cannot receive items, so 0 is returned and no query runs.
			if (xml.Root == null)
			{
				return ret;
			}

			using (IDbConnection connection = _data.CreateCompanyConnection())
			using (IDbCommand command = connection.CreateCommand())
			{
				command.CommandType = CommandType.StoredProcedure;
				command.CommandText = nazwaProcedury;

				// These three procedures take no @pelnaSynchronizacja parameter; a new procedure
				// name must be added to this list if its signature matches theirs.
				if (!nazwaProcedury.Equals("EP_SyncFramework.OP_PobierzZdjeciaEP") && !nazwaProcedury.Equals("EP_SyncFramework.OP_EksportujDokumentyDoPobrania") && !nazwaProcedury.Equals("EP_SyncFramework.OP_EksportujZalacznikiAplikacji"))
				{
					command.Parameters.Add(new SqlParameter("@pelnaSynchronizacja", SqlDbType.Bit) { Value = czyPelnaSynchronizacja });
				}

				command.Parameters.Add(new SqlParameter("@startId", SqlDbType.Int) { Value = startId });
				using (IDataReader reader = command.ExecuteReader())
				{
					int itemCounter = 0;
					while (reader.Read())
					{
						XElement item = null;
						int id = 0;

						if (nazwaProcedury.Equals("EP_SyncFramework.OP_PobierzZdjecia"))
						{
							item = ZdjeciaConversion.PobierzZdjecieZRekordu(reader);
							id = ZdjeciaConversion.PobierzIdZZdjecia(reader, czyPelnaSynchronizacja);
						}
						else if (nazwaProcedury.Equals("EP_SyncFramework.OP_PobierzWydruki"))
						{
							item = WydrukiConversion.PobierzWydrukZRekordu(reader);
							id = WydrukiConversion.PobierzIdZRekordu(reader, czyPelnaSynchronizacja);
						}
						else if (nazwaProcedury.Equals("EP_SyncFramework.OP_PobierzZdjeciaEP"))
						{
							item = ZdjeciaEpConversion.PobierzZdjecieEpZRekordu(reader);
							id = ZdjeciaEpConversion.PobierzIdZRekordu(reader);
						}
						else if (nazwaProcedury.Equals("EP_SyncFramework.OP_EksportujDokumentyDoPobrania"))
						{
							item = DokumentyDoPobraniaConversion.PobierzDokumentDoPobraniaZRekordu(reader);
							id = DokumentyDoPobraniaConversion.PobierzIdZRekordu(reader);
						}
						else if (nazwaProcedury.Equals("EP_SyncFramework.OP_EksportujZalacznikiAplikacji"))
						{
							item = ZalacznikiAplikacjiConversion.PobierzZalacznikAplikacjiZRekordu(reader);
							id = ZalacznikiAplikacjiConversion.PobierzIdZRekordu(reader);
						}

						// jeżeli pierwsza iteracja to dołączamy nazwę strktury docelowej
						if (itemCounter++ == 0)
						{
							xml.Root.Add(XElement.Parse(structure));
						}

						// An item is null when the procedure name matches no branch, and
						// XElement.Add ignores a null item.
						xml.Root.Element(nazwaEtykiety).Element("Itms").Add(item);

						// The returned value is the highest id seen, and callers pass it back as
						// startId to continue from where this package ended.
						if (id > ret)
						{
							ret = id;
						}

						// wprowadzamy sztuczny podział paczki
						if (nazwaProcedury.Equals("EP_SyncFramework.OP_PobierzWydruki") && itemCounter >= 1024)
						{
							break;
						}
					}
				}
			}

			return ret;
		}
	}
}
