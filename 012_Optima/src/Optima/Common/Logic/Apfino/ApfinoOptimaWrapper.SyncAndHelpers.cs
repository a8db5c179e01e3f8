using ApfinoService;

using CDNBase;
using CDNHeal;
using CDNHlmn;
using CDNPrac;

using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using Optima.Common.DataAccess.Handel;
using Optima.Common.Helpers;

using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using System.Linq;

namespace Optima.Common.Logic.Apfino
{
  public partial class ApfinoOptimaWrapper
  {
    /// <summary>
    /// Sprawdza czy wszystkie wybrane do operacji Factoringu, Windykacji, synchronizacji faktur faktury należą do zbioru faktur do danej operacji.
    /// Tzn. gdy wybrano zaznaczone niektóre (nie wszystkie) faktury, które nie powinny móc być poddane operacji to zwraca false.
    /// </summary>
    /// <param name="_dokumentyHaMagIDs"></param>
    /// <param name="_actionType"></param>
    /// <param name="_optimaContext"></param>
    /// <returns></returns>
    public static bool AreAllInvoicesToAct(
      int[] _dokumentyHaMagIDs, ActionType _actionType, OptimaContext _optimaContext
    )
    {
      // An empty selection counts as fully eligible, and this also avoids building an IN filter
      // with no values.
      if (_dokumentyHaMagIDs.Length == 0)
        return true;
      string filter =
        _optimaContext.Data.Where.In("TrN_TrNID", CollectionExtensions.ToArray<object>(_dokumentyHaMagIDs))
        .And.Condition(
          GetApfinoInvoicesToActSqlFilter(_actionType, _optimaContext))
        .ToString();
      // Counting the selected rows that pass the operation filter; any rejected ID makes the count
      // smaller. For 5 selected IDs of which 4 pass, the count is 4 and the result is false.
      // Duplicate IDs in the array also lower the result, because each row is counted once.
      int count = _optimaContext.Data.SqlUtils.GetSqlInt(
        $"SELECT COUNT(*) FROM CDN.TraNag WHERE {filter}", false);
      return count == _dokumentyHaMagIDs.Length;
    }

    /// <summary>
    /// Zwraca tablicę tych spośród wybranych numerów dokumentów, które mają być poddawane danej operacji.
    /// </summary>
    /// <param name="_dokumentyHaMagIDs"></param>
    /// <param name="_actionType"></param>
    /// <param name="_optimaContext"></param>
    /// <returns></returns>
    public static int[] GetInvoicesToAct(
      int[] _dokumentyHaMagIDs, ActionType _actionType, OptimaContext _optimaContext
    )
    {
      // The empty input array is returned as it is, so no query runs.
      if (_dokumentyHaMagIDs.Length == 0)
        return _dokumentyHaMagIDs;
      string filter =
        _optimaContext.Data.Where.In("TrN_TrNID", CollectionExtensions.ToArray<object>(_dokumentyHaMagIDs))
        .And.Condition(
          GetApfinoInvoicesToActSqlFilter(_actionType, _optimaContext))
        .ToString();
      // Only IDs that pass the filter are returned, in the order the database gives them, not in
      // the input order.
      return CollectionExtensions.ToArray<int>(
        (List<object>)_optimaContext.Data.SqlUtils.GetSqlList(
          $"SELECT TrN_TrNID FROM CDN.TraNag WHERE {filter}", false));
    }

    /// <summary>
    /// Zgodny z zasadami przeprowadzenia faktoringu z Dalnerix Apfino, indywidualnie dla poszczególnych kontrahentów
    /// Czy przeprowadzić faktoring kontrahenta stwierdzamy poprzez sprawdzenie: czy kontrahent nie jest odbiorcą, czy jest aktywny i ma podany NIP.
    /// Oraz dodatkowo gdy operacja to proces Weryfikacji to sprawdzamy czy: kontrahent jest krajowy i jego data weryfikacji jest starsza niż 90 dni.
    /// </summary>
    /// <param name="_kontrahent"></param>
    /// <param name="_actionType"></param>
    /// <returns></returns>
    public static bool IsCounterpartyToAct(
      CDNHeal.Kontrahent _kontrahent, OptimaContext _optimaContext, ActionType _actionType
    )
    {
      // Verification needs an active counterparty with a tax number. ID 1 and below never qualify
      // in any branch.
      if (_actionType == ActionType.VerifyCounterparties)
      {
        if (
          _kontrahent == null
          || _kontrahent.ID <= 1
          || _kontrahent.Nieaktywny != 0
          || string.IsNullOrEmpty(_kontrahent.Nip)
        )
          return false;
        // A missing country prefix is treated as Polish; foreign counterparties are never sent for
        // verification.
        if (
          string.IsNullOrEmpty(_kontrahent.NumerNIP?.NIPKraj)
          || _kontrahent.NumerNIP?.NIPKraj == "PL")
        {
          // The verification is due only when more than 90 days have passed since the last one,
          // counted against the database's current date, not the local clock.
          return
            _optimaContext.Data.SqlUtils.GetSqlToday().Subtract(
              _kontrahent.ApfinoVerifDate).TotalDays
            > 90D;
        }
        return false;
      }
      else
        return
          _kontrahent != null
          && _kontrahent.ID > 1
          && _kontrahent.Nieaktywny == 0;
    }

    /// <summary>
    /// Zgodny z zasadami przeprowadzenia faktoringu z Dalnerix Apfino, indywidualnie dla poszczególnych kontrahentów
    /// Czy przeprowadzić operację dla kontrahenta stwierdzamy na podstawie danych z wiersza (ID, aktywność, NIP, data weryfikacji).
    /// </summary>
    /// <param name="_dr"></param>
    /// <param name="_optimaContext"></param>
    /// <param name="_actionType"></param>
    /// <returns></returns>
    public static bool IsCounterpartyToAct(
      DataRow _dr, OptimaContext _optimaContext, ActionType _actionType,
      bool _doNotCheckPolishNip = false
    )
    {
      if (_actionType == ActionType.VerifyCounterparties)
      {
        // In the row variant a missing verification date means the counterparty was never
        // verified, so it is always due.
        if (_dr != null && Convert.ToInt32(_dr["Knt_KntID"]) > 1)
        {
          if (_dr["Knt_ApfinoVerifDate"].IsNullOrDBNull() == false)
            return _optimaContext.Data.SqlUtils.GetSqlToday().Subtract(
              Convert.ToDateTime(_dr["Knt_ApfinoVerifDate"])).TotalDays
              > 90D;
          else
            return true;
        }
        return false;
      }
      // The report is shown only for counterparties verified within the last 90 days; this is the
      // exact complement of the due check above when a date exists.
      if (_actionType == ActionType.ViewCounterpartiesVerificationReport)
      {
        if (_dr != null && Convert.ToInt32(_dr["Knt_KntID"]) > 1
            && _dr["Knt_ApfinoVerifDate"].IsNullOrDBNull() == false)
          return _optimaContext.Data.SqlUtils.GetSqlToday().Subtract(
            Convert.ToDateTime(_dr["Knt_ApfinoVerifDate"])).TotalDays
              <= 90D;
        return false;
      }
      else if (_actionType == ActionType.AML)
        return _dr != null && Convert.ToInt32(_dr["Knt_KntID"]) > 1 &&
          (_doNotCheckPolishNip ||
          !string.IsNullOrEmpty(Convert.ToString(_dr["Knt_Nip"])) &&
          (string.IsNullOrEmpty(Convert.ToString(_dr["Knt_NipKraj"])) ||
          Convert.ToString(_dr["Knt_NipKraj"]) == "PL"));
      // All other operations need only a real, active counterparty.
      return
        _dr != null
        && Convert.ToInt32(_dr["Knt_KntID"]) > 1
        && Convert.ToInt32(_dr["Knt_Nieaktywny"]) == 0;
    }



    /// <summary>
    /// Zwraca stringa z filtrem sql na dokumenty HaMag do operacji faktoringu/windykacji wg. ustawień użytkownika w ustawieniach programu
    /// </summary>
    /// <param name="_actionType"></param>
    /// <param name="_optimaContext"></param>
    /// <returns></returns>
    public static string GetApfinoInvoicesToActSqlFilter(ActionType _actionType, OptimaContext _optimaContext)
    {
      switch (_actionType)
      {
      case ActionType.Factoring:
        // Factoring and invoice transfer read the same provider type setting; debt collection uses
        // its own.
        return ApfinoFilters.GetFactoringFilter(_optimaContext.ConfigAccess.GetIntValue("ApfinoFaktTypDostawcy"));
      case ActionType.Debtcollection:
        return ApfinoFilters.GetDebtcollectionFilter(_optimaContext.ConfigAccess.GetIntValue("ApfinoWindTypDostawcy"));
      case ActionType.TransferInvoices:
        return ApfinoFilters.GetTransferInvoicesFilter(_optimaContext.ConfigAccess.GetIntValue("ApfinoFaktTypDostawcy"));
      default:
        // An unknown action gives an empty filter, which callers AND into their query.
        return "";
      }
    }


    /// <summary>
    /// Zbiorczo ustawia flagę operacji dla faktur zwróconych przez usługę Apfino.
    /// </summary>
    /// <param name="_invoices"></param>
    /// <param name="_actionType"></param>
    /// <param name="_statusValue"></param>
    private void SaveInvoiceStatuses(ApfinoService.Model.Invoice[] _invoices, ActionType _actionType, int _statusValue)
    {
      // InvoiceId comes back from the service as text and must hold a TrN_TrNID, or
      // Convert.ToInt32 throws before anything is saved.
      var _trnIDs = new int[_invoices.Length];

      int i = 0;
      foreach (var inv in _invoices)
        _trnIDs[i++] = Convert.ToInt32(inv.InvoiceId);

      SaveInvoicesTrNStatus(_trnIDs, _actionType, _statusValue);
    }

    /// <summary>
    /// UPDATE flagi synchronizacji faktur (przy użyciu jednego zapytania SQL na każdą paczkę).
    /// </summary>
    /// <param name="_invoices"></param>
    private void SyncInvoicesToDatabase(
      List<List<string>> _invoices
    )
    {
      string operationName = "Dalnerix Apfino - synchronizacja faktur";
      // Each inner list is one batch and is handled with one UPDATE and one audit entry.
      foreach (var invs in _invoices)
      {
        var filinner = new StringBuilder();
        bool first = true;
        foreach (string inv in invs)
        {
          int trnId;
          // Invariant culture keeps the ID digits free of culture-specific characters, because the
          // text is pasted straight into the audit log's WHERE clause.
          string trnIdSql = int.TryParse(inv, out trnId)
            ? trnId.ToString(System.Globalization.CultureInfo.InvariantCulture)
            : "NULL";
          // The first element gets no leading comma, so three IDs give "5,7,9"; an entry that does
          // not parse as an int becomes NULL, which the IN list never matches.
          filinner.Append(!first ? ("," + trnIdSql) : trnIdSql);
          first = false;
        }
        // The UPDATE uses the builder-made filter over the raw strings, while the audit log below
        // gets the hand-built filtermore list; both must name the same batch.
        string filter =
            optimaContext.Data.Where.In("TrN_TrNID", invs.ToArray()).ToString();
        string filtermore =
            "TrN_TrNID IN (" + filinner.ToString() + ")";
        bool wrote = false;
        try
        {
          optimaContext.Data.SqlUtils.ExecuteSqlQuery(
            "UPDATE cdn.TraNag SET TrN_ApfinoStatSync = 1, "
            + "TrN_TS_Mod = GETDATE(), "
            + $"TrN_OpeModID = {optimaContext.LoginData.OperatorId}, "
            + $"TrN_OpeModKod = {((IParametryOperatora)optimaContext.OptimaAccess.LoginInfo.OperatorParam).Akronim.ToSql()}, "
            + $"TrN_OpeModNazwisko = {((IParametryOperatora)optimaContext.OptimaAccess.LoginInfo.OperatorParam).Nazwisko.ToSql()} "
            + $"WHERE {filter}");
          wrote = true;
        }
        catch (Exception ex)
        {
          logger.Error("Błąd zapisu do tabeli cdn.TraNag w związku z operacją " + operationName + ".", ex);
        }
        // The audit entry is written only after the UPDATE succeeded, so a failed batch leaves no
        // log entry claiming a change. A failure in either step is logged and the loop moves on to
        // the next batch.
        if (wrote)
        {
          try
          {
            // The WHERE text is wrapped in single quotes, so it must not contain a single quote
            // itself; filtermore holds only integers or NULL.
            optimaContext.Data.SqlUtils.ExecuteSqlQuery(
                  "cdn.RejestrOperacjiDodajEx " +
                  string.Format(
                      " @ObiektTyp = {0}, @ObiektSubTyp = 0, @ObiektID = 'TrN_TrNID', @ObiektNazwa = 'TrN_NumerPelny', ", 302) +
                  $"@OperacjaTyp = 2, @Opis = '''{operationName}''', @From = 'cdn.TraNag', @Where = '{filtermore}'"
                  , false);
          }
          catch (Exception ex)
          {
            logger.Error("Błąd zapisu w Rejestrze Operacji modyfikacji zbioru faktur w związku z operacją " + operationName + ".", ex);
          }
        }
      }
    }

    /// <summary>
    /// Zbiorczo aktualizuje flagę operacji w zbiorze faktur na taką samą dla wszystkich
    /// </summary>
    /// <param name="_trnIDs"></param>
    /// <param name="_actionType"></param>
    /// <param name="_statusValue"></param>
    public void SaveInvoicesTrNStatus(int[] _trnIDs, ActionType _actionType, int _statusValue)
    {
      // The filter is built before the switch and is reused both in the UPDATE and as the audit
      // log's WHERE text.
      string filter =
        optimaContext.Data.Where.In("TrN_TrNID", CollectionExtensions.ToArray<object>(_trnIDs)).ToString();
      string statusField, opelogField = "";
      switch (_actionType)
      {
      case ActionType.Factoring:
        statusField = "TrN_ApfinoStatFakt";
        opelogField = "faktoring";
        break;
      case ActionType.Debtcollection:
        statusField = "TrN_ApfinoStatWind";
        opelogField = "windykacja";
        break;
      case ActionType.TransferInvoices:
        statusField = "TrN_ApfinoStatSync";
        opelogField = "synchronizacja faktur";
        break;
      // Any other action type has no status column, so nothing is written and nothing is logged.
      default:
        return;
      }
      bool wrote = false;
      try
      {
        string statusSql = $"{statusField} = {_statusValue}";
        // Setting the factoring or debt collection flag to 1 also marks the invoice as
        // synchronised. Resetting a flag to any other value leaves the sync flag unchanged.
        if (
          _actionType == ActionType.Factoring && _statusValue == 1
          || 
          _actionType == ActionType.Debtcollection && _statusValue == 1
        )
          // razem z flagą procesu windykacji i faktoringu ustawiana jest flaga synchronizacji faktur
          statusSql += ", TrN_ApfinoStatSync = 1";
        optimaContext.Data.SqlUtils.ExecuteSqlQuery(
          $"UPDATE cdn.TraNag SET {statusSql}, "
          + "TrN_TS_Mod = GETDATE(), "
          + $"TrN_OpeModID = {optimaContext.LoginData.OperatorId}, "
          + $"TrN_OpeModKod = {((IParametryOperatora)optimaContext.OptimaAccess.LoginInfo.OperatorParam).Akronim.ToSql()}, "
          + $"TrN_OpeModNazwisko = {((IParametryOperatora)optimaContext.OptimaAccess.LoginInfo.OperatorParam).Nazwisko.ToSql()} "
          + $"WHERE {filter}");
        wrote = true;
      }
      catch (Exception ex)
      {
        logger.Error("Błąd zapisu cdn.TraNag w związku z operacją " + opelogField + " Apfino.", ex);
      }
      // The audit entry follows only a successful UPDATE; errors in either step are logged and not
      // rethrown.
      if (wrote)
      {
        try
        {
          optimaContext.Data.SqlUtils.ExecuteSqlQuery(
                "cdn.RejestrOperacjiDodajEx " +
                string.Format(
                    " @ObiektTyp = {0}, @ObiektSubTyp = 0, @ObiektID = 'TrN_TrNID', @ObiektNazwa = 'TrN_NumerPelny', ", 302) +
                $"@OperacjaTyp = 2, @Opis = '''{opelogField} Apfino''', @From = 'cdn.TraNag', @Where = '{filter}'"
                , false);
        }
        catch (Exception ex)
        {
          logger.Error("Błąd zapisu w Rejestrze Operacji modyfikacji zbioru faktur w związku z operacją " + opelogField + " Apfino.", ex);
        }
      }
    }

    /// <summary>
    /// UPDATE statusów flag kontrahentów (przy użyciu jednego zapytania SQL na każdą paczkę).
    /// </summary>
    /// <param name="_contrs"></param>
    /// <param name="syncst"></param>
    private void SyncCounterpartiesToDatabase(
      List<List<string>> _contrs, int syncst
    )
    {
      string opereject = "Dalnerix Apfino - synchronizacja kontrahentów";
      foreach (var conts in _contrs)
      {
        var filinner = new StringBuilder();
        bool first = true;
        foreach (string cont in conts)
        {
          // Each row ID is passed through ToSql2 so that it is quoted for the IN list; the null
          // fallback applies only to the first element.
          filinner.Append(!first ? ("," + cont.ToSql2()) : (cont.ToSql2() ?? ""));
          first = false;
        }
        // Counterparties are matched on Knt_ImportRowId, the ID the service sends back, and not on
        // Knt_KntID.
        string filter =
            optimaContext.Data.Where.In("Knt_ImportRowId", conts.ToArray()).ToString();
        string filtermore =
            "Knt_ImportRowId IN (" + filinner.ToString() + ")";
        bool wrote = false;
        try
        {
          string statusSql = $"Knt_ApfinoStatSync = {syncst}";
          optimaContext.Data.SqlUtils.ExecuteSqlQuery(
            $"UPDATE cdn.Kontrahenci SET {statusSql}, "
            + "Knt_TS_Mod = GETDATE(), "
            + $"Knt_OpeModID = {optimaContext.LoginData.OperatorId}, "
            + $"Knt_OpeModKod = {((IParametryOperatora)optimaContext.OptimaAccess.LoginInfo.OperatorParam).Akronim.ToSql()}, "
            + $"Knt_OpeModNazwisko = {((IParametryOperatora)optimaContext.OptimaAccess.LoginInfo.OperatorParam).Nazwisko.ToSql()} "
            + $"WHERE {filter}");
          wrote = true;
        }
        catch (Exception ex)
        {
          logger.Error("Błąd zapisu do tabeli cdn.Kontrahenci w związku z operacją " + opereject + ".", ex);
        }
        // The audit entry is written only when the UPDATE of that batch succeeded.
        if (wrote)
        {
          try
          {
            optimaContext.Data.SqlUtils.ExecuteSqlQuery(
                  "cdn.RejestrOperacjiDodajEx " +
                  string.Format(
                      " @ObiektTyp = {0}, @ObiektSubTyp = 0, @ObiektID = 'Knt_KntID', @ObiektNazwa = 'Knt_Kod', ", 1103) +
                  $"@OperacjaTyp = 2, @Opis = '''Apfino - synchronizacja''', @From = 'cdn.Kontrahenci', @Where = '{filtermore}'"
                  , false);
          }
          catch (Exception ex)
          {
            logger.Error("Błąd zapisu w Rejestrze Operacji modyfikacji zbioru kontrahentów w związku z operacją synchronizacja Apfino.", ex);
          }
        }
      }
    }

    /// <summary>
    /// Konwertuje decimala na string z "." jako separator dla poleceń sql.
    /// </summary>
    /// <param name="_val"></param>
    /// <returns></returns>
    private String FormatDecimal(decimal _val)
    {
      // The en-US culture gives a dot as the decimal separator whatever the user's culture is, so
      // SQL can read the value.
      return Convert.ToString(_val,
        new System.Globalization.CultureInfo("en-US")); // kropka jako separator
    }

    /// <summary>
    /// Konwertuje datę na string w uniwersalnym formacie ("u").
    /// </summary>
    /// <param name="_val"></param>
    /// <returns></returns>
    private String FormatDateTimeUtc(DateTime _val)
    {
      // The "u" format with invariant info gives a sortable "yyyy-MM-dd HH:mm:ssZ" text; the value
      // is not converted to UTC first.
      return _val.ToString("u",
        System.Globalization.DateTimeFormatInfo.InvariantInfo);
    }

    /// <summary>
    /// Łączy trzy pola, zostawiając jedną spację pomiędzy niepustymi częściami (np. nazwami firm)
    /// </summary>
    private string JoinNameParts(string str1, string str2, string str3)
    {
      // Empty and null parts are skipped, so ("A", "", "C") gives "A C" and three empty parts give
      // the first part unchanged.
      string str = str1;
      if (string.IsNullOrEmpty(str))
      {
        if (!string.IsNullOrEmpty(str2))
          str = str2;
      }
      else if (!string.IsNullOrEmpty(str2))
        str = str + " " + str2;

      if (string.IsNullOrEmpty(str))
      {
        if (!string.IsNullOrEmpty(str3))
          str = str3;
      }
      else if (!string.IsNullOrEmpty(str3))
        str = str + " " + str3;

      return str;
    }

    private string NormalizeBankAccount(string _accountNo)
    {
      return ApfinoService.Wrapper.ApfinoServiceWrapperBaseBase.NormalizeAccountNumber(_accountNo);
    }

    /// <summary>
    /// Normalizacja podanego tekstu z numerem NIP 
    /// </summary>
    /// <param name="_nip"></param>
    /// <returns></returns>
    private static string NormalizeTaxId(string _nip)
    {
      return ApfinoService.Wrapper.ApfinoServiceWrapperBaseBase.NormalizeTaxID(_nip);
    }

    /// <summary>
    /// Usuwa prefiks oznaczający, że numer jest podany w formacie międzynarodowym, inne znaki specjalne i spacje
    /// </summary>
    /// <param name="_phone"></param>
    /// <returns></returns>
    public static string NormalizePhone(string _phone)
    {
      return ApfinoService.Wrapper.ApfinoServiceWrapperBaseBase.NormalizePhone(_phone);
    }

    /// <summary>
    /// Zwraca skrót kraju na podstawie jego nazwy.
    /// </summary>
    /// <param name="_country"></param>
    /// <returns></returns>
    private string GetCountryCode(String _country)
    {
      IOpConstKraj kr = new OpConstKraje().getItemByNazwaPL(_country);
      if (kr != null) return kr.Skrot;
      else return "";
    }

    /// <summary>
    /// Zwraca nazwę regionu bez zmian.
    /// </summary>
    /// <param name="_country"></param>
    /// <returns></returns>
    private string GetRegionFromName(String _country)
    {
      return _country;
    }

    /// <summary>
    /// Pobiera NIP firmy z aktualnej pieczątki
    /// </summary>
    /// <returns>Dane w postaci po normalizacji.</returns>
    public static string CompanyNip(OptimaContext _optimaContext)
    {
      // When no stamp is marked current, an empty string is normalised instead of a missing row.
      return NormalizeTaxId(_optimaContext.Data.SqlUtils.GetSqlString(
        "if exists(select * from CDN.Pieczatki where PC_Aktualna = 1) select IsNull(PC_NipE, '') "
        + "from CDN.Pieczatki where PC_Aktualna = 1 else select ''"));
    }

    /// <summary>
    /// Zwraca NIP firmy TYLKO wtedy, gdy biuro rachunkowe pracuje na bazie klienta
    /// </summary>
    public string CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull
    {
      get
      {
        // Outside an accounting office working on a client database the company tax number is
        // deliberately withheld as null.
        if (IsAccountingOfficeOnClientDB)
        {
          return CompanyNipProp;
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// NIP firmy z aktualnej pieczątki
    /// </summary>
    /// <returns>Dane w postaci po normalizacji.</returns>
    public string CompanyNipProp => CompanyNip(optimaContext);

    /// <summary>
    /// Pełna nazwa firmy z pieczątki
    /// </summary>
    /// <returns>Trzy linie nazwy połączone spacjami</returns>
    public string CompanyFullName => JoinNameParts(
        optimaContext.OptimaAccess.GlobalVariables.PieczatkaNazwa1,
        optimaContext.OptimaAccess.GlobalVariables.PieczatkaNazwa2,
        optimaContext.OptimaAccess.GlobalVariables.PieczatkaNazwa3);

    /// <summary>
    /// Pierwsza linia nazwy firmy z pieczątki
    /// </summary>
    public string CompanyFullNameFirstLine =>
      optimaContext.OptimaAccess.GlobalVariables.PieczatkaNazwa1;

    /// <summary>
    /// Adres firmy z pieczątki
    /// </summary>
    /// <returns>Dane w postaci Address.</returns>
    private ApfinoService.Model.Address CreateCompanyAddress()
    {
      var ret = new ApfinoService.Model.Address();
      ret.Street = optimaContext.OptimaAccess.GlobalVariables.PieczatkaUlica;
      ret.ZipCode = optimaContext.OptimaAccess.GlobalVariables.PieczatkaKodP;
      ret.HouseNumber = optimaContext.OptimaAccess.GlobalVariables.PieczatkaNrDomu;
      ret.ApartmentNumber = optimaContext.OptimaAccess.GlobalVariables.PieczatkaNrLokalu;
      ret.City = optimaContext.OptimaAccess.GlobalVariables.PieczatkaMiasto;
      ret.RegionName = optimaContext.OptimaAccess.GlobalVariables.PieczatkaWojewodztwo;
      // The region is taken as the name itself; the country code is looked up by its Polish name
      // and is empty when not found.
      ret.Region = GetRegionFromName(ret.RegionName);
      ret.CountryName = optimaContext.OptimaAccess.GlobalVariables.PieczatkaKraj;
      ret.Country = GetCountryCode(ret.CountryName);

      return ret;
    }

    /// <summary>
    /// Adres firmy z pieczątki w postaci jednoliniowego stringa.
    /// </summary>
    /// <returns></returns>
    public string CompanyOneStringAddress
    {
      get
      {
        String strAddress = "";
        string ulica = optimaContext.OptimaAccess.GlobalVariables.PieczatkaUlica;
        string kodpoczt = optimaContext.OptimaAccess.GlobalVariables.PieczatkaKodP;
        string nrdomu = optimaContext.OptimaAccess.GlobalVariables.PieczatkaNrDomu;
        string nrlokalu = optimaContext.OptimaAccess.GlobalVariables.PieczatkaNrLokalu;
        string miasto = optimaContext.OptimaAccess.GlobalVariables.PieczatkaMiasto;
        // adres ulica, dom, lokal, kod pocztowy, miasto z zachowaniem jednej spacji pomiędzy
        if (!string.IsNullOrEmpty(nrdomu) && !string.IsNullOrEmpty(nrlokalu))
          strAddress = ulica + " " + nrdomu + "/" + nrlokalu;
        else if (!string.IsNullOrEmpty(nrdomu) && string.IsNullOrEmpty(nrlokalu))
          strAddress = ulica + " " + nrdomu;
        else if (string.IsNullOrEmpty(nrdomu) && string.IsNullOrEmpty(nrlokalu))
          strAddress = ulica ?? "";
        // The postcode and city join with a space and follow the street after ", ", e.g. "Long
        // 5/2, 00-001 City".
        if (!string.IsNullOrEmpty(kodpoczt) || !string.IsNullOrEmpty(miasto))
        {
          string locProp = kodpoczt;
          if (!string.IsNullOrEmpty(miasto))
          {
            if (!string.IsNullOrEmpty(locProp))
              locProp = locProp + " " + miasto;
            else
              locProp = miasto;
          }
          if (!string.IsNullOrEmpty(strAddress))
            strAddress = strAddress + ", " + locProp;
          else
            strAddress = locProp;
        }
        return strAddress;
      }
    }

    /// <summary>
    /// Zbiera nazwę kontrahenta z trzech "pól optimy" i normalizuje je.
    /// </summary>
    /// <param name="_counterparty"></param>
    /// <returns></returns>
    private string GetPodmiotFullName(CDNHeal.IPodmiot _counterparty)
    {
      return JoinNameParts(_counterparty?.Nazwa1, _counterparty?.Nazwa2, _counterparty?.Nazwa3);
    }

    /// <summary>
    /// Zbiera nazwę kontrahenta z trzech "pól DataRow Optimy" i normalizuje je.
    /// </summary>
    /// <param name="_counterparty"></param>
    /// <returns></returns>
    private string GetPodmiotNameFromRow(DataRow _counterparty)
    {
      return JoinNameParts(Convert.ToString(_counterparty["Pod_Nazwa1"]), Convert.ToString(_counterparty["Pod_Nazwa2"])
          , Convert.ToString(_counterparty["Pod_Nazwa3"]));
    }

    /// <summary>
    /// Zbiera NIP podmiotu (kontrahenta lub pracownika) i normalizuje go.
    /// </summary>
    /// <param name="_counterparty"></param>
    /// <returns></returns>
    private string GetPodmiotNip(CDNHeal.IPodmiot _counterparty)
    {
      // Type 1 is read as a counterparty and types 3 and 4 as an employee history record; other
      // types have no tax number and give null.
      if (_counterparty.PodmiotTyp == 1)
        return NormalizeTaxId((_counterparty as CDNHeal.Kontrahent).NipE);
      else if (_counterparty.PodmiotTyp == 3 || _counterparty.PodmiotTyp == 4)
        return NormalizeTaxId((_counterparty as CDNPrac.Historia).NipE);
      else
        return null;

    }

    /// <summary>
    /// Zbiera NIP z "pól DataRow Optimy" i normalizuje je.
    /// </summary>
    /// <param name="_counterparty"></param>
    /// <returns></returns>
    private string GetPodmiotNipFromRow(DataRow _counterparty)
    {
      // An empty country prefix defaults to PL before normalisation, so "1234567890" is normalised
      // as "PL1234567890".
      string prefix = Convert.ToString(_counterparty["Pod_NipKraj"]);
      if (string.IsNullOrEmpty(prefix))
        prefix = "PL";
      string nip = Convert.ToString(_counterparty["Pod_NIP"]);
      return NormalizeTaxId(prefix + nip);
    }

    /// <summary>
    /// Pakuje adres kontrahenta z optimy do jego odzwierciedlenia w adresie w apfino.
    /// </summary>
    /// <param name="_counterparty"></param>
    /// <returns></returns>
    private ApfinoService.Model.Address CreateAddressFromPodmiot(CDNHeal.IPodmiot _counterparty)
    {
      var adr = new ApfinoService.Model.Address()
      {
        Street = _counterparty.Adres.Ulica,
        ZipCode = _counterparty.Adres.KodPocztowy,
        HouseNumber = _counterparty.Adres.NrDomu,
        ApartmentNumber = _counterparty.Adres.NrLokalu,
        City = _counterparty.Adres.Miasto,
        Region = _counterparty.Adres.Wojewodztwo
      };
      // Here the region and country keep the source values in both the code and the name fields,
      // unlike the stamp and Adres variants, which look up a country code.
      adr.RegionName = adr.Region;
      adr.Country = _counterparty.Adres.Kraj;
      adr.CountryName = adr.Country;
      return adr;
    }

    /// <summary>
    /// Pakuje adres kontrahenta z optimy do jego odzwierciedlenia w adresie w apfino.
    /// </summary>
    /// <param name="_counterparty"></param>
    /// <returns></returns>
    private ApfinoService.Model.Address CreateAddressFromRow(DataRow _counterparty)
    {
      var adr = new ApfinoService.Model.Address()
      {
        Street = Convert.ToString(_counterparty["Pod_Ulica"]),
        ZipCode = Convert.ToString(_counterparty["Pod_KodPocztowy"]),
        HouseNumber = Convert.ToString(_counterparty["Pod_NrDomu"]),
        ApartmentNumber = Convert.ToString(_counterparty["Pod_NrLokalu"]),
        City = Convert.ToString(_counterparty["Pod_Miasto"]),
        Region = Convert.ToString(_counterparty["Pod_Wojewodztwo"])
      };
      adr.RegionName = adr.Region;
      adr.Country = Convert.ToString(_counterparty["Pod_Kraj"]);
      adr.CountryName = adr.Country;
      return adr;
    }

    /// <summary>
    /// Pakuje adres z optimy do jego odzwierciedlenia w adresie w apfino.
    /// </summary>
    /// <param name="_counterparty"></param>
    /// <returns></returns>
    private ApfinoService.Model.Address CreateAddressFromAdres(CDNHeal.Adres _counterparty)
    {
      var adr = new ApfinoService.Model.Address()
      {
        Street = _counterparty.Ulica,
        ZipCode = _counterparty.KodPocztowy,
        HouseNumber = _counterparty.NrDomu,
        ApartmentNumber = _counterparty.NrLokalu,
        City = _counterparty.Miasto,
        RegionName = _counterparty.Wojewodztwo
      };
      adr.Region = GetRegionFromName(adr.RegionName);
      adr.CountryName = _counterparty.Kraj;
      adr.Country = GetCountryCode(adr.CountryName);
      return adr;
    }

    /// <summary>
    /// Zwraca obiekt kolekcji o podanej nazwie.
    /// </summary>
    /// <param name="_collName"></param>
    /// <param name="_context"></param>
    /// <returns></returns>
    private static IAdoCollection CreateAdoCollection(string _collName, OptimaContext _context)
    {
      return _context.OptimaAccess.CreateSession().CreateObject(_collName, null) as IAdoCollection;
    }

    private bool HasNonZeroValue(object o)
    {
      // Null and DBNull count as zero; other values must convert to int or Convert.ToInt32 throws.
      return o != null && !Convert.IsDBNull(o) && Convert.ToInt32(o) != 0;
    }

    private bool IsNullOrZeroValue(object o)
    {
      return o == null || Convert.IsDBNull(o) || Convert.ToInt32(o) == 0;
    }

    /// <summary>
    /// Czy podpięta do optimy firma jest biurem rachunkowym.
    /// </summary>
    public bool IsAccountingOffice
    {
      get
      {
        // With both CIV and SOA set, the office status comes from BazaBRID being non-zero instead
        // of the helper's flag.
        if (OptimaContext.CIV && OptimaContext.SOA)
        {
          return accountOfficeHelper.BazaBRID != 0;
        }
        else
        {
          return accountOfficeHelper.IsAccountingOffice;
        }
      }
    }

    /// <summary>
    /// Czy podpięta do optimy firma jest biurem rachunkowym i użytkownik pracuje na bazie rachunkowej.
    /// </summary>
    public bool IsAccountingOfficeOnAccountingDB
    {
      get
      {
        return IsAccountingOffice && accountOfficeHelper.IsOnAccountingDB;
      }
    }

    /// <summary>
    /// Czy podpięta do optimy firma jest biurem rachunkowym i użytkownik pracuje na bazie klienta.
    /// </summary>
    public bool IsAccountingOfficeOnClientDB
    {
      get
      {
        return IsAccountingOffice && accountOfficeHelper.IsOnClientDB;
      }
    }

    private List<string> FlattenMappedRowIds(
     IdentificableWihName[] _identificablesPassed, List<List<string>> _identificablesReturned
     )
    {
      var identsPassed = _identificablesPassed.ToDictionary(
        x => x.ID, x => x.Name);
      foreach (var identsListReturnedValue in _identificablesReturned)
      {
        foreach (string s in identsListReturnedValue)
          identsPassed.Remove(s);
      }
      return identsPassed.Keys.ToList();
    }


    /// <summary>
    /// Generuje PDF dokumentu HaMag i zwraca go w base64; plik tymczasowy pozostaje na dysku.
    /// </summary>
    private string GetInvoicePdfBase64(
      DokumentHaMag _dokumentHaMag, out string tempPDFfilename
    )
    {
      return RenderInvoicePdfToBase64(
        _dokumentHaMag, out tempPDFfilename, false);
    }

    private string GetInvoicePdfBase64AndDelete(DokumentHaMag _dokumentHaMag)
    {
      string tempfilename = "";
      // The temporary file is removed even when rendering fails, since the delete runs in finally.
      return
        RenderInvoicePdfToBase64(_dokumentHaMag, out tempfilename, true);
    }

    /// <summary>
    /// Generowanie do PDF dokumentu HaMag.
    /// </summary>
    private string RenderInvoicePdfToBase64(
      DokumentHaMag _dokumentHaMag, out string tempPDFfilename
      , bool deleteFile
    )
    {
      // The name is cleared first so that the finally block sees an empty name if creating the
      // temp file fails.
      tempPDFfilename = "";
      try
      {
        tempPDFfilename = Optima.Common.Helpers.FileHelper.GetSafeTempFileName("pdf");
        PrintInvoiceToPdf(_dokumentHaMag, tempPDFfilename);
        return
          Convert.ToBase64String(System.IO.File.ReadAllBytes(tempPDFfilename));
      }
      finally
      {
        if (deleteFile)
        {
          // The file may not exist if printing failed before it was written.
          if (!string.IsNullOrEmpty(tempPDFfilename) &&
              System.IO.File.Exists(tempPDFfilename))
          {
            System.IO.File.Delete(tempPDFfilename);
          }
        }
      }
    }

    /// <summary>
    /// Generowanie do PDF dokumentu HaMag.
    /// </summary>
    private void PrintInvoiceToPdf(
      DokumentHaMag _dokumentHaMag, string _PDFfilename
    )
    {
      Wydruk wyd = new Wydruk(true, 3117);
      Dictionary<string, DynamicVariable> parametersHaMag =
        new Dictionary<string, DynamicVariable>();
      parametersHaMag.Add("IDENTYFIKATOR", new DynamicVariable("IDENTYFIKATOR", _dokumentHaMag.ID, DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.LocalDedicated));
      // The database decides per document whether the split payment mark is printed, and the flag
      // is passed to the print.
      int mpp = optimaContext.Data.SqlUtils.GetSqlInt(
        $"SELECT CDN.DrukowacMPP({_dokumentHaMag.ID})", false);
      parametersHaMag.Add("DRUKOWACMPP", new DynamicVariable("DRUKOWACMPP", mpp, DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.LocalDedicated));
      parametersHaMag.Add("TRN_TRNID", new DynamicVariable("TRN_TRNID", _dokumentHaMag.ID, DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.LocalDedicated));
      parametersHaMag.Add("TRN_PAFACZESCIOWE", new DynamicVariable("TRN_PAFACZESCIOWE", _dokumentHaMag.PAFACzesciowe, DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.LocalDedicated));
      // The PDF stays on this machine for reading back as base64 and is not sent to the client.
      wyd.NieWysylajPlikuWynikowegoNaKlienta = true;
      wyd.EksportujDoPliku(
        UrzadzenieWydrukuFormatEksportu.PortableDocFormat, _PDFfilename,
        parametersHaMag);
    }
  }
}
