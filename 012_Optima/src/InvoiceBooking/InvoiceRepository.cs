/*
 * Reads Optima invoice headers, recent already-decreed invoices and active posting schemas from
 * the company database with Dapper, books up to four invoices through the accounting COM service,
 * and writes the automatic-booking status back. Each public method opens its own company
 * connection or COM session and disposes it before returning, so the methods share no open state.
 * GetInvoice supplies source invoice data, the two Find methods return up to ten pattern invoices
 * that match that source, GetPostingSchemas lists candidate schemas, and BookInvoices turns the
 * service's bit mask into a per-invoice success map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Conditions;
using Dapper;
using InvoiceModels;
using Optima.Common.Logic.AiAgent.Operations.BookInvoice;
using Optima.Common.Logic.Log;
using Optima.Core.Abstractions;
using SuggestedInvoices;

namespace InvoiceBooking;

/// <summary>
/// MSSQL implementation of automatic booking queries and the Optima
/// ISerwisKsiegowy.KsiegujDokumentAsync COM call used to queue automatic
/// booking batches (up to 4 invoices per batch).
/// </summary>
internal class InvoiceRepository
{
    /// <summary>
    /// Used only by BookInvoices, to open the COM session that creates the accounting service.
    /// </summary>
    private readonly IOptimaApplication _application;
    /// <summary>
    /// Gives a new company database connection for each query, which the calling method disposes.
    /// </summary>
    private readonly IOptimaDbConnectionFactory _dbFactory;

    public InvoiceRepository(
        IOptimaApplication application,
        IOptimaDbConnectionFactory dbFactory)
    {
        _application = application;
        _dbFactory = dbFactory;
    }

    // -- Related documents -------------------------------------------------

    private class InvoiceNameRow
    {
        public int VaN_VaNID { get; set; }
        public string VaN_Dokument { get; set; }
    }

    /// <summary>
    /// Dapper expands the id array into the IN list. Ids that are not found, and ids whose document
    /// is null or empty, have no key in the result, and duplicate input ids give one entry. Null or
    /// empty input returns an empty map without opening a connection.
    /// </summary>
    public Dictionary<int, string> GetInvoiceDocuments(int[] invoiceIds)
    {
        var result = new Dictionary<int, string>();
        if (invoiceIds == null || invoiceIds.Length == 0) return result;

        using var connection = _dbFactory.CreateCompanyConnection();
        var rows = connection.Query<InvoiceNameRow>(
            """
            SELECT VaN_VaNID, VaN_Dokument
            FROM CDN.VatNag
            WHERE VaN_VaNID IN @InvoiceIds
            """,
            new { InvoiceIds = invoiceIds });

        foreach (var row in rows)
        {
            if (!string.IsNullOrEmpty(row.VaN_Dokument))
                result[row.VaN_VaNID] = row.VaN_Dokument;
        }

        return result;
    }

    // -- Source invoice (for automatic booking) ----------------------------

    private class InvoiceDetailsRow
    {
        public int VaN_PodID { get; set; }
        public string VaN_Rejestr { get; set; }
        public string VaN_Kategoria { get; set; }
        public int VaN_KatID { get; set; }
        public int VaN_Rodzaj { get; set; }
        public string VaN_Waluta { get; set; }
        public int VaN_Export { get; set; }
        public string VaN_KntNipE { get; set; }
        public string VaN_Dokument { get; set; }
    }

    /// <summary>
    /// Category and Waluta fall back to "" when null, while Registry, Nip and Dokument keep any
    /// database null.
    /// </summary>
    public InvoiceSummary GetInvoice(int invoiceId)
    {
        using var connection = _dbFactory.CreateCompanyConnection();

        var row = connection.QueryFirstOrDefault<InvoiceDetailsRow>(
            """
            SELECT TOP 1 VaN_PodID, VaN_Rejestr, VaN_Kategoria, VaN_KatID, VaN_Rodzaj,
                VaN_Waluta, VaN_Export, Van_KntNipE AS VaN_KntNipE, VaN_Dokument
            FROM CDN.VatNag
            WHERE VaN_VaNID = @InvoiceId
            """,
            new { InvoiceId = invoiceId });

        // An unknown id returns null rather than throwing, so callers must check for it.
        if (row == null) return null;

        var result = new InvoiceSummary
        {
            InvoiceId = invoiceId,
            PodId = row.VaN_PodID,
            Registry = row.VaN_Rejestr,
            Category = row.VaN_Kategoria ?? "",
            CategoryId = row.VaN_KatID,
            Rodzaj = row.VaN_Rodzaj,
            Waluta = row.VaN_Waluta ?? "",
            Export = row.VaN_Export,
            Nip = row.VaN_KntNipE,
            Dokument = row.VaN_Dokument
        };

        return result;
    }

    // -- Historical invoices (for automatic booking) -----------------------

    private class HistoricalInvoiceRow
    {
        public int VaN_VaNID { get; set; }
        public string VaN_Rejestr { get; set; }
        public string VaN_Kategoria { get; set; }
        public int VaN_KatID { get; set; }
        public int VaN_Rodzaj { get; set; }
        public string VaN_Waluta { get; set; }
        public int VaN_Export { get; set; }
        public int? DeN_WzorzecId { get; set; }
    }

    /// <summary>
    /// Matches invoices with the source's VaN_PodID and VaN_KntNipE. They must have been entered in
    /// the last 12 months, be decreed (VaN_DekID &lt;&gt; 0) with decree template type 21, and not
    /// be in excludeIds. Results are newest first, at most 10. An unknown source id leaves the CTE
    /// empty, so the cross join returns nothing. A null source NIP matches nothing, because SQL
    /// equality with NULL is never true. The source itself is filtered out only through excludeIds.
    /// </summary>
    public List<SuggestedInvoice> FindSuggestedInvoicesByCounterparty(int sourceInvoiceId, int[] excludeIds)
    {
        const string sql = """

            WITH Source AS (
                SELECT VaN_PodID, VaN_KntNipE
                FROM CDN.VatNag
                WHERE VaN_VaNID = @InvoiceId
            )
            SELECT TOP 10
                V.VaN_VaNID, V.VaN_Rejestr, V.VaN_Kategoria, V.VaN_KatID, V.VaN_Rodzaj,
                V.VaN_Waluta, V.VaN_Export, DeN_WzorzecId
            FROM
                CDN.VatNag V
                JOIN CDN.DekretyNag ON DeN_DeNId = V.VaN_DekID
                CROSS JOIN Source S
            WHERE
                V.VaN_PodID = S.VaN_PodID
                AND V.VaN_KntNipE = S.VaN_KntNipE
                AND V.VaN_VaNID NOT IN @ExcludeIds
                AND V.VaN_DataZap >= DATEADD(month, -12, GETDATE())
                AND V.VaN_DekID <> 0
                AND DeN_WzorzecTyp = @WzorzecTyp
            ORDER BY V.VaN_DataZap DESC
            """;

        return ExecuteHistoricalQuery(sql,
            new { InvoiceId = sourceInvoiceId, ExcludeIds = excludeIds, WzorzecTyp = 21 });
    }

    /// <summary>
    /// Same date, decree, template-type and exclusion filters as the counterparty search, but
    /// matches on the source's registry and category. Example: a source with VaN_KatID 7 matches
    /// only rows with VaN_KatID 7, whatever their category text. A source with VaN_KatID 0 and
    /// category "X" matches only rows with VaN_KatID 0 and category "X". A negative source
    /// VaN_KatID satisfies neither branch, so nothing is returned.
    /// </summary>
    public List<SuggestedInvoice> FindSuggestedInvoicesByCategory(int sourceInvoiceId, int[] excludeIds)
    {
        const string sql = """

            WITH Source AS (
                SELECT VaN_Rejestr, VaN_KatID, VaN_Kategoria
                FROM CDN.VatNag
                WHERE VaN_VaNID = @InvoiceId
            )
            SELECT TOP 10
                V.VaN_VaNID, V.VaN_Rejestr, V.VaN_Kategoria, V.VaN_KatID, V.VaN_Rodzaj,
                V.VaN_Waluta, V.VaN_Export, DeN_WzorzecId
            FROM
                CDN.VatNag V
                JOIN CDN.DekretyNag ON DeN_DeNId = V.VaN_DekID
                CROSS JOIN Source S
            WHERE
                V.VaN_Rejestr = S.VaN_Rejestr
                AND V.VaN_VaNID NOT IN @ExcludeIds
                AND V.VaN_DataZap >= DATEADD(month, -12, GETDATE())
                AND V.VaN_DekID <> 0
                AND DeN_WzorzecTyp = @WzorzecTyp
                AND (
                    (S.VaN_KatID > 0 AND V.VaN_KatID = S.VaN_KatID)
                    OR (S.VaN_KatID = 0 AND V.VaN_KatID = 0 AND V.VaN_Kategoria = S.VaN_Kategoria)
                )
            ORDER BY V.VaN_DataZap DESC
            """;

        return ExecuteHistoricalQuery(sql,
            new { InvoiceId = sourceInvoiceId, ExcludeIds = excludeIds, WzorzecTyp = 21 });
    }

    /// <summary>
    /// Shared mapper for both Find queries. ToList runs before the connection is disposed at method
    /// exit, so the returned list does not depend on the connection. Null category or currency
    /// becomes "", and a null DeN_WzorzecId becomes TemplateId 0.
    /// </summary>
    private List<SuggestedInvoice> ExecuteHistoricalQuery(string sql, object param)
    {
        using var connection = _dbFactory.CreateCompanyConnection();

        var rows = connection.Query<HistoricalInvoiceRow> (sql, param);

        return rows.Select(row => new SuggestedInvoice
        {
            VaNId = row.VaN_VaNID,
            Registry = row.VaN_Rejestr,
            Category = row.VaN_Kategoria ?? "",
            CategoryId = row.VaN_KatID,
            Rodzaj = row.VaN_Rodzaj,
            Waluta = row.VaN_Waluta ?? "",
            Export = row.VaN_Export,
            TemplateId = row.DeN_WzorzecId ?? 0
        }).ToList();
    }

    // -- Posting schemas (purchase, for automatic booking) -----------------

    private class PostingSchemaRow
    {
        public int SKN_SKNId { get; set; }
        public string SKN_Symbol { get; set; }
        public string SKN_Nazwa { get; set; }
        public string SKN_Warunek { get; set; }
    }

    /// <summary>
    /// Returns only active schemas (SKN_NieAktywny = 0) of type 2 and subtype 1. Null symbol, name
    /// or condition text becomes "", so consumers never see null strings.
    /// </summary>
    public List<ConditionEntry> GetPostingSchemas()
    {
        using var connection = _dbFactory.CreateCompanyConnection();

        var rows = connection.Query<PostingSchemaRow>(
            """
            SELECT SKN_SKNId, SKN_Symbol, SKN_Nazwa, SKN_Warunek
            FROM CDN.SchKsiNag
            WHERE SKN_Typ = @Typ AND SKN_PodTyp = @PodTyp AND SKN_NieAktywny = 0
            """,
            new
            {
                Typ = 2,
                PodTyp = 1
            });

        return rows.Select(row => new ConditionEntry
        {
            Id = row.SKN_SKNId,
            Symbol = row.SKN_Symbol ?? "",
            Nazwa = row.SKN_Nazwa ?? "",
            Warunek = row.SKN_Warunek ?? ""
        }).ToList();
    }

    // -- Accounting service: automatic booking via COM ---------------------

    public IReadOnlyDictionary<int, bool> BookInvoices(int[] invoiceIds, int postingSchemaId, IProgressEvents progress)
    {
        // The batch size is checked before any COM session is created, so a bad batch never
        // reaches the service. Duplicate ids are not rejected.
        if (invoiceIds == null || invoiceIds.Length == 0 || invoiceIds.Length > 4)
            throw new ArgumentException("Wsad księgowania musi zawierać od 1 do 4 faktur.", nameof(invoiceIds));

        // KsiegujDokumentAsync takes exactly four header ids; unused slots stay 0.
        int[] headerIds = new int[4];
        // Ids keep their input order in the slots, which is what lets bit i of the result be read
        // as invoiceIds[i].
        for (int i = 0; i < invoiceIds.Length; i++)
            headerIds[i] = invoiceIds[i];

        using var session = _application.CreateSession();
        var accountingService = session.CreateObject<CDNKH.ISerwisKsiegowy>("CDN.SerwisKsiegowy", null);
        // Progress events are attached before booking starts, and the finally block detaches them
        // whether booking returns or throws.
        accountingService.AdviseProgress(progress);

        try
        {
            // Register is matched by VaN_VaNId. Bit i of the returned mask
            // is set when invoiceIds[i] was booked.
            var booked = accountingService.KsiegujDokumentAsync(
                0,
                2,
                0,
                null,
                "CDN.RejestryVAT",
                "VaN_VaNId",
                headerIds[0], headerIds[1], headerIds[2], headerIds[3],
                1,
                postingSchemaId,
                DateTime.Now
            );

            // Example: invoiceIds {10, 20, 30} and a returned mask of 5 (binary 101) give 10 true,
            // 20 false, 30 true. Bit 3 is never read. If an id appears twice, the later slot's bit
            // overwrites the earlier one.
            var result = new Dictionary<int, bool>();
            for (int i = 0; i < invoiceIds.Length; i++)
                result[invoiceIds[i]] = (booked & (1L << i)) != 0;

            return result;
        }
        catch (COMException ex)
        {
            // Only COMException is wrapped, with the HRESULT shown as eight hex digits and the
            // original kept as the inner exception. Other exceptions propagate unchanged.
            throw new Exception(
                $"Błąd COM podczas księgowania (HRESULT: 0x{ex.ErrorCode:X8}).", ex);
        }
        finally
        {
            // Runs after the result map is built or the exception is wrapped, and before the
            // session is disposed at the end of the method.
            accountingService.UnAdviseProgress();
        }
    }

    /// <summary>
    /// The enum is stored as a byte. An id with no matching row updates nothing, and the
    /// affected-row count from Execute is not checked, so no error is raised.
    /// </summary>
    public void SetAutomaticBookingStatus(int invoiceId, AutomaticBookingStatus status)
    {
        using var connection = _dbFactory.CreateCompanyConnection();
        connection.Execute(
            "UPDATE CDN.VatNag SET VaN_AutomaticBookingStatus = @Status WHERE VaN_VaNID = @InvoiceId",
            new { Status = (byte)status, InvoiceId = invoiceId });
    }
}
