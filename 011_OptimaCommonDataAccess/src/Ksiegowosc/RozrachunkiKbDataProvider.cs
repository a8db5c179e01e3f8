/*
 * Builds a list of settlement rows from CDN.KsiRozrachunki that have a bank amount (BRK) linked to
 * them. Each row resolves to the bank event or bank record behind the settlement. The From clause
 * joins each document to its settlement rows and then, through decree or opening-balance elements,
 * to several candidate bank sources. The expression properties each walk those sources in the same
 * priority order and return the number, due date, amount, ID or kind from the first one found.
 * DokumentKbIdSql and DokumentKbTypSql reuse the same expressions and From clause to look up a
 * single document by its KRo_KRoId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Ksiegowosc
{
    public class RozrachunkiKbDataProvider : ListDataProviderBase
    {
        private readonly string CKRoIdFieldName = "dokumenty.KRo_KRoId";
        private readonly string CSymbolWalutySystemowej = "dokumenty.KRo_KRoId";

        public RozrachunkiKbDataProvider(IDataContext dataContext, string SymbolWalutySystemowej) : base(dataContext)
        {
            // This assignment comes before the AddExpression calls because WalutaExpression reads
            // the field when its getter runs. Moving it after them would place the field
            // initializer's value in the SQL.
            CSymbolWalutySystemowej = SymbolWalutySystemowej;
            KeyField = "dokumenty.KRo_KRoId";

            AddExpression(NumerPelnyExpression, "NumerDokumentu");
            AddExpression(DataRozliczeniaExpression, "DataRozliczenia");
            AddExpression(TerminIdExpression, "Termin");
            AddExpression(KwotaDokumentuExpression, "KwotaDokumentu");
            AddExpression(KwotaExpression, "Kwota");
            AddExpression(WalutaExpression, "Waluta");
            AddExpression(DokumentKbIdExpression, "DokumentKbId");
            AddExpression(DokumentKbTypExpression, "DokumentKbTyp");

        }

        /// <summary>
        /// The source priority is ZdarzeniaDES, then ZdarzeniaBO, then ZdarzeniaDE, then ZapisyDE.
        /// The first source with a non-null ID supplies the amount, and the result is null when all
        /// four are missing.
        /// </summary>
        [Localizable(false)]
        protected string KwotaDokumentuExpression
        {
            get { return @"case when ZdarzeniaDES.BZd_BZdID is not null then ZdarzeniaDES.BZd_Kwota else case when ZdarzeniaBO.BZd_BZdID is not null then ZdarzeniaBO.BZd_Kwota else case when ZdarzeniaDE.BZd_BZdID is not null then ZdarzeniaDE.BZd_Kwota else case when ZapisyDE.BZp_BZpID is not null then ZapisyDE.BZp_Kwota end end end end"; }
        }
  
        [Localizable(false)]
        protected string KwotaExpression
        {
            get { return @"BRK_Kwota"; }
        }
  
        [Localizable(false)]
        protected string DokumentKbTypExpression
        {
            // The kind is 1 when the match comes from any of the three BnkZdarzenia joins and 2
            // when it comes from BnkZapisy, otherwise null. The order matches
            // DokumentKbIdExpression, so the ID and the kind always describe the same source.
            get { return @"case when ZdarzeniaDES.BZd_BZdID is not null then 1 else case when ZdarzeniaBO.BZd_BZdID is not null then 1 else case when ZdarzeniaDE.BZd_BZdID is not null then 1 else case when ZapisyDE.BZp_BZpID is not null then 2 end end end end"; }
        }
        
        [Localizable(false)]
        protected string DokumentKbIdExpression
        {
            get { return @"case when ZdarzeniaDES.BZd_BZdID is not null then ZdarzeniaDES.BZd_BZdID else case when ZdarzeniaBO.BZd_BZdID is not null then ZdarzeniaBO.BZd_BZdID else case when ZdarzeniaDE.BZd_BZdID is not null then ZdarzeniaDE.BZd_BZdID else case when ZapisyDE.BZp_BZpID is not null then ZapisyDE.BZp_BZpID end end end end"; }
        }
        
        /// <summary>
        /// The three event sources give BZd_Termin. The bank record source has no such column here
        /// and gives BZp_DataDok in its place.
        /// </summary>
        [Localizable(false)]
        protected string TerminIdExpression
        {
            get { return @"case when ZdarzeniaDES.BZd_BZdID is not null then ZdarzeniaDES.BZd_Termin else case when ZdarzeniaBO.BZd_BZdID is not null then ZdarzeniaBO.BZd_Termin else case when ZdarzeniaDE.BZd_BZdID is not null then ZdarzeniaDE.BZd_Termin else case when ZapisyDE.BZp_BZpID is not null then ZapisyDE.BZp_DataDok end end end end"; }
        }
        
        [Localizable(false)]
        protected string WalutaExpression
        {
            // A null or empty BRK_Waluta is shown as the system currency. Quotes in the symbol are
            // doubled so that it stays a single SQL literal.
            get { return @"case when IsNull(BRK_Waluta, '') = '' then '" + (CSymbolWalutySystemowej ?? "").Replace("'", "''") + @"' else BRK_Waluta end"; }
        }
        
        [Localizable(false)]
        protected string DataRozliczeniaExpression
        {
            get { return @"BRK_DataDok"; }
        }
        
        [Localizable(false)]
        protected string NumerPelnyExpression
        {
            get { return @"case when ZdarzeniaDES.BZd_BZdID is not null then ZdarzeniaDES.BZd_NumerPelny else case when ZdarzeniaBO.BZd_BZdID is not null then ZdarzeniaBO.BZd_NumerPelny else case when ZdarzeniaDE.BZd_BZdID is not null then ZdarzeniaDE.BZd_NumerPelny else case when ZapisyDE.BZp_BZpID is not null then ZapisyDE.BZp_NumerPelny end end end end"; }
        }

        /// <summary>
        /// DE joins only when the settlement row's KRo_Typ is 1, and BE only when it is 2.
        /// ZdarzeniaDES follows DE's own event link. The BO and DE event joins and the BnkZapisy
        /// join also require the listed document type codes, so one settlement usually fills in
        /// only some of the sources.
        /// </summary>
        protected override string From =>
            "cdn.KsiRozrachunki dokumenty join cdn.KsiRozrachunki rozliczenie on (dokumenty.KRo_KRoId = rozliczenie.KRo_RozliczenieId) " +
            "left outer join CDN.DekretyElem DE on (rozliczenie.KRo_Typ = 1 and rozliczenie.KRo_DeEID = DE.DeE_DeEID) " +
            "left outer join CDN.BOElem BE on (rozliczenie.KRo_Typ = 2 and rozliczenie.KRo_BoEID = BE.BOE_BOEID) " +
            "left outer join cdn.BnkZdarzenia ZdarzeniaDES on (ZdarzeniaDES.BZd_BZdID = DE.DeE_BZdId) " +
            "left outer join cdn.BnkZdarzenia ZdarzeniaBO on (ZdarzeniaBO.BZd_DokumentTyp in (39, 40) and ZdarzeniaBO.BZd_DokumentId = BE.BOE_BOEId) " +
            "left outer join cdn.BnkZdarzenia ZdarzeniaDE on (ZdarzeniaDE.BZd_DokumentTyp in (27, 28) and ZdarzeniaDE.BZd_DokumentId = DE.DeE_DeEID) " +
            "left outer join cdn.BnkZapisy ZapisyDE on (DE.DeE_DokumentTyp=14 and ZapisyDE.BZp_BZpId = DE.DeE_DokumentId) " +
            "left outer join cdn.BnkRozKwoty on (rozliczenie.KRo_BRKID = BRK_BRKID)";

        /// <summary>
        /// Settlement rows without a BnkRozKwoty link are left out, so Kwota and DataRozliczenia
        /// come from a BRK row whenever one is linked.
        /// </summary>
        protected override string MandatoryFilter => "rozliczenie.KRo_BRKId Is Not Null";
        
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
        }

        /// <summary>
        /// This overload sets no KeyField, and ADokumentTyp is not used.
        /// </summary>
        public RozrachunkiKbDataProvider(IDataContext dataContext, long ADokumentTyp, string ASymbolWalutySystemowej) : base(dataContext)
        {
            CSymbolWalutySystemowej = ASymbolWalutySystemowej;
            AddExpression(NumerPelnyExpression, "NumerDokumentu");
            AddExpression(DataRozliczeniaExpression, "DataRozliczenia");
            AddExpression(TerminIdExpression, "Termin");
            AddExpression(KwotaDokumentuExpression, "KwotaDokumentu");
            AddExpression(KwotaExpression, "Kwota");
            AddExpression(WalutaExpression, "Waluta");
            AddExpression(DokumentKbIdExpression, "DokumentKbId");
            AddExpression(DokumentKbTypExpression, "DokumentKbTyp");

        }

        /// <summary>
        /// The first column of the row is returned as the key without looking up KeyField by name.
        /// A null row gives null.
        /// </summary>
        public override object GetRowKey(DataRow row)
        {
            return row == null ? null : row[0];
        }

        /// <summary>
        /// For example, KroId 42 produces "select &lt;DokumentKbIdExpression&gt; as ID from
        /// &lt;From&gt; where dokumenty.KRo_KRoId=42". MandatoryFilter is not appended, and a
        /// document with several settlement rows returns several rows.
        /// </summary>
        public string DokumentKbIdSql(int KroId)
        {
            return
                String.Format(
                    "select {0} as ID from {1} where {2}={3}", DokumentKbIdExpression, From, CKRoIdFieldName,
                    KroId);
        }

        /// <summary>
        /// This matches DokumentKbIdSql but returns the column Typ, so that 1 or 2 tells the caller
        /// which kind of source the ID from that query refers to.
        /// </summary>
        public string DokumentKbTypSql(int KroId)
        {
            return
                String.Format(
                    "select {0} as Typ from {1} where {2}={3}", DokumentKbTypExpression, From, CKRoIdFieldName,
                    KroId);
        }

    }
}
