/*
 * Finds the printouts defined for a declaration and filters them by permission flags from a
 * counterparty card. The context constructor reads four flags from cdn.Kontrahenci in the database
 * given by ComputeSqlAccessToAccountingDB, matching the card by the company's database GUID; if no
 * card matches, all flags stay false. Both public methods run cdn.DeklaracjeWydruki, map each row
 * to a PrintoutRecord and keep only kinds whose flag is set. HasAvailablePrintouts stops at the
 * first match, while GetPrintoutRecords returns the full list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki.AccountingOfficeClientsPrintouts;
using log4net;
using System.Collections.Generic;
using System.Linq;
using SqlDataAccess;
using PrintoutRecords;

namespace PrintoutQueries;

/// <summary>
/// Sprawdza dostępność dokumentu dla którego mają zostać wytworzone powiązane z nim wydruki.
/// </summary>
class PrintoutQuery : PrintoutsBase
{
    /// <summary>
    /// All flags start false. The parameterless constructor never loads them, so with it every
    /// printout kind is rejected.
    /// </summary>
    private bool _zapisKsiegowyEnabled;
    private bool _spr7;
    private bool _zak7;
    private bool _deklEnabled;
    static private readonly ILog _logger = LogManager.GetLogger(typeof(PrintoutQuery));

    public PrintoutQuery() : base()
    {

    }

    public PrintoutQuery(OptimaContext optimaContext) : base(optimaContext)
    {
        GetPrintoutsPermissionsForDbBazaBRGuid();
    }

    private void GetPrintoutsPermissionsForDbBazaBRGuid()
    {
        var accountOfficeHelper = new AccountOfficeHelper(_optimaContext);
        // Used as a prefix inside the SQL text to reach the other database; only the GUID is sent
        // as a parameter.
        string accountingOfficeDatabase = accountOfficeHelper.ComputeSqlAccessToAccountingDB();

        string bazaBrGuid = AccountOfficeHelper.GetDbGuidByID(_optimaContext, _optimaContext.LoginData.CompanyId);
        SqlParameter[] param = { new SqlParameter("BazaBrGuid", bazaBrGuid) };
        var bazaBrData = _optimaContext.Data.SqlUtils.GetSqlDataTable(
            $"SELECT Knt_WydrukiBrZapKsieg, Knt_WydrukiBrRejVatSpr, Knt_WydrukiBrRejVatZak, Knt_WydrukiBrDekl FROM {accountingOfficeDatabase}cdn.Kontrahenci WHERE Knt_BazaBR_GUID = @BazaBrGuid",
            false, param);
        if (bazaBrData.Rows.Count == 0)
        {
            _logger.Error($"Cannot find counterparty card with GUID {bazaBrGuid} in database {accountingOfficeDatabase}. Excluding printout.");
            return;
        }

        var bazaBrResult = bazaBrData.Rows[0];
        // Each column counts as enabled when its value is nonzero.
        _zapisKsiegowyEnabled = Convert.ToInt32(bazaBrResult["Knt_WydrukiBrZapKsieg"]) != 0;
        _spr7 = Convert.ToInt32(bazaBrResult["Knt_WydrukiBrRejVatSpr"]) != 0;
        _zak7 = Convert.ToInt32(bazaBrResult["Knt_WydrukiBrRejVatZak"]) != 0;
        _deklEnabled = Convert.ToInt32(bazaBrResult["Knt_WydrukiBrDekl"]) != 0;
    }

    public bool HasAvailablePrintouts(int dekType, int dekId)
    {
        var metadataRows = GetPrintoutsMetadataRowsForDeclaration(dekType, dekId);
        // Rows are mapped lazily and Any stops at the first permitted kind. Field<int> throws on a
        // null WydrukId or WydrukTyp.
        return metadataRows.Rows.Cast<DataRow>()
            .Select(row => new PrintoutRecord
            {
                PrintoutId = row.Field<int>("WydrukId"),
                Kind = (ConnectionTarget)row.Field<int>("WydrukTyp"),
                KindName = row.Field<string>("RodzajWydruku"),
                FileName = row.Field<string>("NazwaPliku"),
                ObdTitle = row.Field<string>("TytulOBD"),
                AppFilter = row.Field<string>("FiltrAPP"),
                SourceRow = row
            })
            .Any(printoutsData => IsDeclarationMetadataCorrect(printoutsData.Kind));
    }

    public List<PrintoutRecord> GetPrintoutRecords(int dekType, int dekId)
    {
        var metadataRows = GetPrintoutsMetadataRowsForDeclaration(dekType, dekId);
        return metadataRows.Rows.Cast<DataRow>()
            .Select(row => new PrintoutRecord
            {
                PrintoutId = row.Field<int>("WydrukId"),
                Kind = (ConnectionTarget)row.Field<int>("WydrukTyp"),
                KindName = row.Field<string>("RodzajWydruku"),
                FileName = row.Field<string>("NazwaPliku"),
                ObdTitle = row.Field<string>("TytulOBD"),
                AppFilter = row.Field<string>("FiltrAPP"),
                SourceRow = row
            })
            .Where(printoutsData => IsDeclarationMetadataCorrect(printoutsData.Kind))
            .ToList();
    }

    private DataTable GetPrintoutsMetadataRowsForDeclaration(int dekType, int dekId)
    {
        // Returns the metadata table whose columns fill PrintoutRecord and, through SourceRow,
        // every printout variable.
        const string query = "EXEC cdn.DeklaracjeWydruki @DekTyp, @DekID, @OpeID";
        var param1 = new SqlParameter("@DekTyp", System.Data.SqlDbType.Int) { Value = dekType };
        var param2 = new SqlParameter("@DekID", System.Data.SqlDbType.Int) { Value = dekId };
        var param3 = new SqlParameter("@OpeID", System.Data.SqlDbType.Int) { Value = _optimaContext.LoginData.OperatorId };

        return _optimaContext.Data.SqlUtils.GetSqlDataTable(query, false, param1, param2, param3);
    }

    /// <summary>
    /// ZapisWKsiegach and Deklaracja share the Knt_WydrukiBrZapKsieg flag, while the VAT sales
    /// register, the VAT purchase register and PodstawyDeklaracji each have their own. Any other
    /// kind is logged and excluded.
    /// </summary>
    private bool IsDeclarationMetadataCorrect(ConnectionTarget wydrukTyp)
    {
        if (wydrukTyp == ConnectionTarget.ZapisWKsiegach || wydrukTyp == ConnectionTarget.Deklaracja)
        {
            return _zapisKsiegowyEnabled;
        }
        else if (wydrukTyp == ConnectionTarget.RejestrSprzedazyVAT)
        {
            return _spr7;
        }
        else if (wydrukTyp == ConnectionTarget.RejestrZakupuVAT)
        {
            return _zak7;
        }
        else if (wydrukTyp == ConnectionTarget.PodstawyDeklaracji)
        {
            return _deklEnabled;
        }
        else
        {
            _logger.Error(string.Format("Invalid printoutType: {0}. Excluding printout.", (int)wydrukTyp));
            return false;
        }
    }
}
