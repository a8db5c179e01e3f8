/*
 * Reads KSeF document headers, their line items, a counterparty's recent category usage and the
 * active category list from the company database through Dapper, and writes a chosen category back
 * onto a document. Each public method opens its own connection from the injected factory and
 * disposes it before returning, so no connection or transaction is shared between calls.
 * GetDocument returns the VaNId and TrNId that GetLines uses to choose its source table. Private
 * row classes receive the raw columns, and null values are replaced with defaults before the
 * public models are built.
 */
using App.Ledger;
using CategoryCatalog;
using CategorySummaries;
using Dapper;
using KsefDocumentLines;
using Optima.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace KsefData
{
    internal class KsefDataRepository
    {
        /// <summary>
        /// Source of company-database connections; every query asks it for a fresh connection.
        /// </summary>
        private readonly IOptimaDbConnectionFactory _connectionFactory;

        public KsefDataRepository(IOptimaDbConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <summary>
        /// Returns null when no DokumentyKSeF row has the given id. Otherwise it maps the single
        /// row, where ISNULL has already turned missing text into empty strings and missing numbers
        /// into 0, so KatId, VaNId and TrNId are 0 rather than null.
        /// </summary>
        public LedgerEntry GetDocument(int ksefDocumentId)
        {
            // The LEFT JOIN keeps documents whose PodmiotId matches no Kontrahenci row, and
            // Knt_Kod then comes back as an empty string.
            string sql = @"
SELECT TOP 1
    DKF.DKF_DKFID,
    ISNULL(DKF.DKF_Typ, 0) AS DKF_Typ,
    ISNULL(DKF.DKF_Waluta, '') AS DKF_Waluta,
    ISNULL(DKF.DKF_NIP, '') AS DKF_NIP,
    ISNULL(DKF.DKF_PelnaNazwa, '') AS DKF_PelnaNazwa,
    ISNULL(DKF.DKF_NumerDokumentu, '') AS DKF_NumerDokumentu,
    ISNULL(DKF.DKF_NumerKSeF, '') AS DKF_NumerKSeF,
    ISNULL(DKF.DKF_Opis, '') AS DKF_Opis,
    ISNULL(DKF.DKF_KatId, 0) AS DKF_KatId,
    ISNULL(DKF.DKF_VaNId, 0) AS DKF_VaNId,
    ISNULL(DKF.DKF_TrNId, 0) AS DKF_TrNId,
    ISNULL(DKF.DKF_PodmiotId, 0) AS DKF_PodmiotId,
    ISNULL(K.Knt_Kod, '') AS Knt_Kod
FROM CDN.DokumentyKSeF DKF
LEFT JOIN CDN.Kontrahenci K ON K.Knt_KntId = DKF.DKF_PodmiotId
WHERE DKF.DKF_DKFID = @KsefDocumentId";

            using (var connection = _connectionFactory.CreateCompanyConnection())
            {
                var row = connection.QueryFirstOrDefault<KsefDocumentRow>(
                    sql,
                    new { KsefDocumentId = ksefDocumentId });

                if (row == null)
                {
                    return null;
                }

                var model = new LedgerEntry
                {
                    Id = row.DKF_DKFID,
                    Typ = (short)row.DKF_Typ,
                    Waluta = row.DKF_Waluta
                };
                // SetName receives the tax id with dashes and spaces removed, e.g. '123-456 78 90'
                // becomes '1234567890'.
                model.SetName(NormalizeNip(row.DKF_NIP));
                model.SetSeries(row.DKF_PelnaNazwa);
                model.SetReference(row.DKF_NumerDokumentu);
                model.SetDisplayNumber(row.DKF_NumerKSeF);
                model.Opis = row.DKF_Opis;
                model.KatId = row.DKF_KatId;
                model.VaNId = row.DKF_VaNId;
                model.TrNId = row.DKF_TrNId;
                // The counterparty code, or an empty string when the join found no Kontrahenci
                // row.
                model.SetNote(row.Knt_Kod);
                return model;
            }
        }

        // vaNId > 0 -> CDN.VatTab, trNId > 0 -> CDN.TraElem, otherwise an empty list.
        public List<DocumentLineItem> GetLines(int vaNId, int trNId)
        {
            // VaNId takes precedence: when both ids are positive, only VatTab lines are returned
            // and TrNId is ignored.
            if (vaNId > 0)
            {
                return QueryVatTabLines(vaNId);
            }

            if (trNId > 0)
            {
                return QueryTraElemLines(trNId);
            }

            return new List<DocumentLineItem>();
        }

        /// <summary>
        /// VatTab rows carry no quantity or unit, so every line gets Ilosc 1 and an empty Jm, and
        /// Gtu and PKWiU are not assigned.
        /// </summary>
        private List<DocumentLineItem> QueryVatTabLines(int vaNId)
        {
            string sql = @"
SELECT
    ISNULL(VaT_KatOpis, '') AS Nazwa,
    VaT_Stawka AS StawkaVAT,
    VaT_Flaga AS FlagaStawki,
    VaT_Netto AS Netto
FROM CDN.VatTab
WHERE VaT_VaNID = @VaNId
ORDER BY VaT_Lp";

            using (var connection = _connectionFactory.CreateCompanyConnection())
            {
                var rows = connection.Query<VatTabLineRow>(
                    sql,
                    new { VaNId = vaNId });

                // Lines keep the VaT_Lp order of the query; a null rate, flag or net amount
                // becomes 0.
                return rows.Select(r => new DocumentLineItem
                {
                    Nazwa = r.Nazwa ?? "",
                    StawkaVAT = r.StawkaVAT ?? 0,
                    FlagaStawki = r.FlagaStawki ?? (short)0,
                    Netto = r.Netto ?? 0m,
                    Ilosc = 1m,
                    Jm = ""
                }).ToList();
            }
        }

        /// <summary>
        /// Reads the TraElem lines for one TrNId in TrE_Lp order. The LEFT JOIN to KodyJPKV7
        /// through TrE_KSeFKodGTU yields an empty Gtu when no code is linked.
        /// </summary>
        private List<DocumentLineItem> QueryTraElemLines(int trNId)
        {
            string sql = @"
SELECT
    TrE.TrE_TwrNazwa AS Nazwa,
    TrE.TrE_Stawka AS StawkaVAT,
    TrE.TrE_Flaga AS FlagaStawki,
    TrE.TrE_WartoscNetto AS Netto,
    TrE.TrE_Ilosc AS Ilosc,
    TrE.TrE_Jm AS Jm,
    ISNULL(KV7.KV7_Kod, '') AS Gtu,
    ISNULL(TrE.TrE_TwrSWW, '') AS PKWiU
FROM CDN.TraElem TrE
LEFT JOIN CDN.KodyJPKV7 KV7 ON KV7.KV7_KV7ID = TrE.TrE_KSeFKodGTU
WHERE TrE.TrE_TrNId = @TrnId
ORDER BY TrE.TrE_Lp";

            using (var connection = _connectionFactory.CreateCompanyConnection())
            {
                var rows = connection.Query<TraElemLineRow>(
                    sql,
                    new { TrnId = trNId });

                // Unlike the VatTab path, quantity and unit come from the row, and a null Ilosc
                // becomes 1, not 0, so a missing quantity reads as one unit.
                return rows.Select(r => new DocumentLineItem
                {
                    Nazwa = r.Nazwa ?? "",
                    StawkaVAT = r.StawkaVAT ?? 0,
                    FlagaStawki = r.FlagaStawki ?? (short)0,
                    Netto = r.Netto ?? 0m,
                    Ilosc = r.Ilosc ?? 1m,
                    Jm = r.Jm ?? "",
                    Gtu = r.Gtu ?? "",
                    PKWiU = r.PKWiU ?? ""
                }).ToList();
            }
        }

        // 12 months of history, grouped by category.
        public List<CategorySummary> GetCategorySummaries(string nip, short typ)
        {
            // Both sides are compared after removing dashes and spaces: the parameter here in C#,
            // and the stored VaN_KntNipE through the nested REPLACE in SQL, so '123-456-78-90' and
            // '123 456 78 90' match. An id that is empty after normalizing returns an empty list
            // without opening a connection.
            string normalizedNip = NormalizeNip(nip);
            if (string.IsNullOrEmpty(normalizedNip))
            {
                return new List<CategorySummary>();
            }

            // The 12-month window is measured from the database server's GETDATE(), not the
            // application clock. Rows with a null or 0 VaN_KatID are excluded, and style 120 cut
            // to VARCHAR(10) leaves only the yyyy-mm-dd part of the latest VaN_DataZap.
            string sql = @"
SELECT
    V.VaN_KatID AS KategoriaId,
    V.VaN_Kategoria AS Kategoria,
    COUNT(*) AS Cnt,
    CONVERT(VARCHAR(10), MAX(V.VaN_DataZap), 120) AS OstatnieUzycie
FROM CDN.VatNag V
WHERE
    REPLACE(REPLACE(V.VaN_KntNipE, '-', ''), ' ', '') = @Nip
    AND V.VaN_Typ = @Typ
    AND V.VaN_DataZap >= DATEADD(month, -12, GETDATE())
    AND V.VaN_KatID IS NOT NULL AND V.VaN_KatID <> 0
GROUP BY V.VaN_KatID, V.VaN_Kategoria
ORDER BY COUNT(*) DESC";

            using (var connection = _connectionFactory.CreateCompanyConnection())
            {
                var rows = connection.Query<HeaderCategorySummaryRow>(
                    sql,
                    new { Nip = normalizedNip, Typ = typ });

                // Each summary counts VatNag rows per KatID and Kategoria pair, so one KatID
                // stored with two different Kategoria texts yields two summaries.
                return rows.Select(r => new CategorySummary
                {
                    KategoriaId = r.KategoriaId,
                    Kategoria = r.Kategoria ?? "",
                    Count = r.Cnt,
                    OstatnieUzycie = r.OstatnieUzycie ?? ""
                }).ToList();
            }
        }

        // Typ: 1 -> Kat_Typ=1, otherwise Kat_Typ=2.
        public List<CategoryDefinition> GetCategories(short astType)
        {
            int katTyp = astType == 1 ? 1 : 2;

            // Only rows with Kat_Nieaktywny = 0 are read, so Nieaktywna is 0 on every result. Rows
            // are sorted by general code, then level, then detailed code.
            string sql = @"
SELECT
    Kat_KatID, Kat_Typ, Kat_Poziom,
    Kat_KodOgolny, Kat_KodSzczegol, Kat_Opis,
    Kat_Stawka, Kat_Flaga,
    Kat_KolumnaKPIR, Kat_KolumnaRycz,
    Kat_Odliczenia, Kat_RodzajZakupu,
    Kat_KontoSegmentWN, Kat_KontoSegmentMA,
    Kat_Nieaktywny
FROM CDN.Kategorie
WHERE Kat_Typ = @KatTyp
    AND Kat_Nieaktywny = 0
ORDER BY Kat_KodOgolny, Kat_Poziom, Kat_KodSzczegol";

            using (var connection = _connectionFactory.CreateCompanyConnection())
            {
                var rows = connection.Query<CategoryRow>(
                    sql,
                    new { KatTyp = katTyp });

                // Nullable numeric columns fall back to 0 and text columns to empty strings; Id,
                // Typ and Poziom are mapped without a fallback.
                return rows.Select(r => new CategoryDefinition
                {
                    Id = r.Kat_KatID,
                    Typ = r.Kat_Typ,
                    Poziom = r.Kat_Poziom,
                    KodOgolny = r.Kat_KodOgolny ?? "",
                    KodSzczegolowy = r.Kat_KodSzczegol ?? "",
                    Opis = r.Kat_Opis ?? "",
                    StawkaVAT = r.Kat_Stawka ?? 0m,
                    FlagaVAT = r.Kat_Flaga ?? (short)0,
                    KolumnaKPIR = r.Kat_KolumnaKPIR ?? (byte)0,
                    KolumnaRyczalt = r.Kat_KolumnaRycz ?? (byte)0,
                    Odliczenia = r.Kat_Odliczenia ?? (short)0,
                    RodzajZakupu = r.Kat_RodzajZakupu ?? (short)0,
                    KontoWN = r.Kat_KontoSegmentWN ?? "",
                    KontoMA = r.Kat_KontoSegmentMA ?? "",
                    Nieaktywna = r.Kat_Nieaktywny ?? 0
                }).ToList();
            }
        }

        // Updates only documents without a category that are still in progress.
        public void UpdateDocumentCategory(int ksefDocumentId, int paramCategoryId, string paramInjectedCategoryOpis)
        {
            // DKF_KatId and DKF_KatIdByAI receive the same id. The call changes nothing when the
            // document already has a nonzero category or its
            // DKF_AutomaticHeaderCategorizationStatus is not 4. The affected-row count from
            // Execute is discarded, so the caller cannot tell whether a row was updated.
            string sql = @"
UPDATE CDN.DokumentyKSeF
SET DKF_KatId = @KatId,
    DKF_Kategoria = @Opis,
    DKF_KatIdByAI = @KatId
WHERE DKF_DKFID = @Id
  AND (DKF_KatId IS NULL OR DKF_KatId = 0)
  AND DKF_AutomaticHeaderCategorizationStatus = @InProgressStatus";

            using (var connection = _connectionFactory.CreateCompanyConnection())
            {
                connection.Execute(
                    sql,
                    new
                    {
                        Id = ksefDocumentId,
                        KatId = paramCategoryId,
                        Opis = TruncateOpis(paramInjectedCategoryOpis, 50),
                        InProgressStatus = 4
                    });
            }
        }

        /// <summary>
        /// Null and empty input come back unchanged, so a null description is sent as a SQL NULL.
        /// </summary>
        private static string TruncateOpis(string opis, int maxLength)
        {
            if (string.IsNullOrEmpty(opis))
            {
                return opis;
            }
            return opis.Length > maxLength ? opis.Substring(0, maxLength) : opis;
        }

        // Removes "-" and " " from the tax id.
        private static string NormalizeNip(string nip)
        {
            if (string.IsNullOrEmpty(nip))
            {
                return "";
            }
            // Spaces are already gone, so Trim only removes other leading or trailing whitespace,
            // such as tabs or line breaks.
            return nip.Replace("-", "").Replace(" ", "").Trim();
        }

        /// <summary>
        /// Property names match the query's column aliases so Dapper binds by name. The int
        /// properties are non-nullable, and the query's ISNULL wrappers keep NULL from reaching
        /// them.
        /// </summary>
        private class KsefDocumentRow
        {
            public int DKF_DKFID { get; set; }
            public int DKF_Typ { get; set; }
            public string DKF_Waluta { get; set; }
            public string DKF_NIP { get; set; }
            public string DKF_PelnaNazwa { get; set; }
            public string DKF_NumerDokumentu { get; set; }
            public string DKF_NumerKSeF { get; set; }
            public string DKF_Opis { get; set; }
            public int DKF_KatId { get; set; }
            public int DKF_VaNId { get; set; }
            public int DKF_TrNId { get; set; }
            public int DKF_PodmiotId { get; set; }
            public string Knt_Kod { get; set; }
        }

        /// <summary>
        /// The numeric properties are nullable because, of these columns, only Nazwa is wrapped in
        /// ISNULL in its query.
        /// </summary>
        private class VatTabLineRow
        {
            public string Nazwa { get; set; }
            public decimal? StawkaVAT { get; set; }
            public short? FlagaStawki { get; set; }
            public decimal? Netto { get; set; }
        }

        /// <summary>
        /// Every column except Gtu and PKWiU can arrive as NULL, and QueryTraElemLines supplies a
        /// default for each.
        /// </summary>
        private class TraElemLineRow
        {
            public string Nazwa { get; set; }
            public decimal? StawkaVAT { get; set; }
            public short? FlagaStawki { get; set; }
            public decimal? Netto { get; set; }
            public decimal? Ilosc { get; set; }
            public string Jm { get; set; }
            public string Gtu { get; set; }
            public string PKWiU { get; set; }
        }

        /// <summary>
        /// Cnt holds COUNT(*), and OstatnieUzycie arrives already formatted as a date string rather
        /// than a DateTime.
        /// </summary>
        private class HeaderCategorySummaryRow
        {
            public int KategoriaId { get; set; }
            public string Kategoria { get; set; }
            public int Cnt { get; set; }
            public string OstatnieUzycie { get; set; }
        }

        /// <summary>
        /// Apart from the id, type and level, every column is nullable, and GetCategories replaces
        /// nulls with 0 or an empty string.
        /// </summary>
        private class CategoryRow
        {
            public int Kat_KatID { get; set; }
            public short Kat_Typ { get; set; }
            public short Kat_Poziom { get; set; }
            public string Kat_KodOgolny { get; set; }
            public string Kat_KodSzczegol { get; set; }
            public string Kat_Opis { get; set; }
            public decimal? Kat_Stawka { get; set; }
            public short? Kat_Flaga { get; set; }
            public byte? Kat_KolumnaKPIR { get; set; }
            public byte? Kat_KolumnaRycz { get; set; }
            public short? Kat_Odliczenia { get; set; }
            public short? Kat_RodzajZakupu { get; set; }
            public string Kat_KontoSegmentWN { get; set; }
            public string Kat_KontoSegmentMA { get; set; }
            public int? Kat_Nieaktywny { get; set; }
        }
    }
}
