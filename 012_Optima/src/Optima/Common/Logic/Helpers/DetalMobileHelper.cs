namespace Optima.Common.Logic.Helpers
{
	using System;
	using System.ComponentModel;
	using System.Data.SqlClient;

	using Optima.Common.DataAccess;
	using Optima.Common.Helpers;

	/// <summary>
	/// Pomocnik pobierający informacje na temat systemu Detal/Mobile.
	/// </summary>
	[Localizable(false)]
	public class DetalMobileHelper
	{
		private readonly IDataContext _dataContext;

		/// <summary>
		/// Inicjalizuje nową instancję klasy <see cref="DetalMobileHelper"/>.
		/// </summary>
		/// <param name="dataContext">Kontekst.</param>
		public DetalMobileHelper(IDataContext dataContext)
		{
			_dataContext = dataContext;
		}

		/// <summary>
		/// Sprawdza czy aktywne jest stanowisko typu e-Sklep lub e-Rezerwacje.
		/// </summary>
		/// <value><c>true</c> gdy uaktywnione zostalo stanowisko typu e-Sklep lub e-Rezerwacje, w przeciwnym razie <c>false</c>.</value>
		public bool ESklep
		{
			get
			{
				// Values 1 and 3 both count as an active shop station type; any other value,
				// including 0, reads as inactive.
				int typ = _dataContext.SqlUtils.GetSqlInt("exec CDN.ZwrocTypSklepu");
				return typ == 1 || typ == 3;
			}
		}

		/// <summary>
		/// Sprawdza czy zapewniono informację zwrotną Detal o aktywności
		/// </summary>
		/// <value><c>true</c> gdy jest aktywne stanowisko Detal, w przeciwnym razie <c>false</c>.</value>
		public bool Detal
		{
			// Only checks that a row of type 1 exists; the row's inactive flag is not consulted
			// here.
			get { return _dataContext.SqlUtils.GetSqlInt("IF EXISTS (select * from cdn.DetalStanowiska where  dsta_Typ = {0} ) SELECT 1 ELSE SELECT 0".FormatString(1)) == 1; }
		}

		/// <summary>
		/// Sprawdza czy zapewniono informację zwrotną Mobile o aktywności
		/// </summary>
		/// <value><c>true</c> gdy jest aktywne stanowisko Mobile, w przeciwnym razie <c>false</c>.</value>
		public bool Mobile
		{
			get { return _dataContext.SqlUtils.GetSqlInt("IF EXISTS (select * from cdn.DetalStanowiska where  dsta_Typ = {0} ) SELECT 1 ELSE SELECT 0".FormatString(2)) == 1; }
		}

		/// <summary>
		/// Zwraca True gdy aktywne stanowisko e-sklepu nie wykazuje ostatnio aktywności dłużej niż wskazany czas
		/// </summary>
		/// <param name="period">liczba minut w okresie aktywności</param>
		public bool ESklep_TestLastSynchro(int period = 60)
		{
			// Without an active shop station there is nothing to be stale, so the answer is false
			// rather than true.
			if (!ESklep)
			{
				return false;
			}

			// pobranie czasu ostatniej aktywności stanowiska
			string sql = "SELECT MIN(dateadd(second, CONVERT(INT,ESS_TS_Synchro),CONVERT(DATETIME,'1990-01-01',120))) FROM CDN.eSklepStanowiska WHERE ESS_Typ = 1 AND ESS_Nieaktywny = 0";
			// MIN picks the station that synchronised longest ago, so one lagging station makes
			// the whole check report true.
			return IsLastSynchroOverPeriod(sql, period);
		}

		private bool IsLastSynchroOverPeriod(string sql, int period)
		{
			// An empty table or all-null timestamps reach here as a null or minimum date, which
			// counts as never synchronised.
			DateTime lastOperation = _dataContext.SqlUtils.GetSqlDateTime(sql);

			// brak jakiejkolwiek registracji stanowiska lub synchronizacji
			if (lastOperation.IsNullOrMinDate())
			{
				// A station that never synchronised is treated as overdue.
				return true;
			}

			// jeżeli wskazana wartość w okresie od rozpoczęcia ostatniej synchronizacji to zwróc True
			return (DateTime.Now - lastOperation).TotalMinutes > period;
		}
		/// <summary>
		/// Zwraca True gdy aktywne stanowisko Detal nie wykazuje ostatnio aktywności dłużej niż wskazany czas
		/// </summary>
		/// <param name="period">liczba minut w okresie aktywności</param>
		public bool Detal_TestLastSynchro(int period = 60)
		{
			// Without an active retail station the staleness check does not apply and returns
			// false.
			if (!Detal)
			{
				return false;
			}

			// pobranie czasu ostatniej aktywności stanowiska
			string sql = @"SELECT  MIN(DSKnf_TS_SynchroOptima)  FROM cdn.DetalStanKonfiguracja 
                    JOIN cdn.DetalStanowiska ON DSKnf_StanDetalID = DSta_DStaId
                    WHERE DSta_Nieaktywne = 0 AND DSta_Typ = 1";



			// With a 60-minute period, a last sync at 10:00 reports true from just after 11:00
			// onward; exactly 60 minutes still gives false.
			return IsLastSynchroOverPeriod(sql, period);
		}

		/// <summary>
		/// Zwraca True gdy jest aktywne stanowisko Mobile
		/// </summary>
		/// <param name="period">liczba minut w okresie aktywności</param>
		public bool Mobile_TestLastSynchro(int period = 60)
		{
			// The period argument is ignored; the result only says whether a mobile station
			// exists.
			return Mobile;
		}
	}
}
