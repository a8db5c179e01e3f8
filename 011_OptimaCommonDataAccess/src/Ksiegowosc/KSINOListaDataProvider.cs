/*
 * Builds the list query for rows of CDN.KsiDokNag, setting the key, the plain columns and three
 * computed columns, and handing them to ListDataProviderBase. The constructor picks two things:
 * whether rows are filtered by KDN_Typ, and which currency label is shown when a row has none. The
 * overridden From, MandatoryFilter and UpdateRequiredFields give the base class the table, the
 * filter and the columns that must always be fetched.
 */
namespace Optima.Common.DataAccess.Ksiegowosc
{
    using System.Collections.Generic;
    using Optima.Common.Helpers;

    public class KSINOListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Stays 0 when the one-argument constructor is used, and 0 makes MandatoryFilter add no
        /// type condition.
        /// </summary>
        protected long dokumentTyp;

        public KSINOListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "KDN_KdnId";
            AddFields("KDN_NumerPelny", "KDN_Datadok", "KDN_Kontonumer", "KDN_Kontonazwa", "KDN_Bufor", "KDN_DekId", "KDN_PreDekId", "KDN_Kategoria", 
                "KDN_Opis", "KDN_Waluta", "KDN_Razemkwota1", "KDN_Razemkwota2", "KDN_Razemkwotasys1", "KDN_Razemkwotasys2", "KDN_Typ", "KDN_NumerString", "KDN_NumerNr");
            // A row with null or empty KDN_Waluta shows the system-currency total
            // (KDN_Razemkwotasys1); any other row shows KDN_Razemkwota1. RazemOdsetki below
            // applies the same rule to the second pair of totals.
            AddExpression("case IsNull(KDN_Waluta, '') when '' then KDN_Razemkwotasys1 else KDN_Razemkwota1 end", "RazemKwota");
            AddExpression("case IsNull(KDN_Waluta, '') when '' then KDN_Razemkwotasys2 else KDN_Razemkwota2 end", "RazemOdsetki");
            AddExpression("case IsNull(KDN_Waluta, '') when '' then 'PLN' else KDN_Waluta end", "Waluta");
        }

        public KSINOListaDataProvider(IDataContext dataContext, long ADokumentTyp, string ASymbolWalutySystemowej) : base(dataContext)
        {
            dokumentTyp = ADokumentTyp;
            KeyField = "KDN_KdnId";
            AddFields("KDN_NumerPelny", "KDN_Datadok", "KDN_Kontonumer", "KDN_Kontonazwa", "KDN_Bufor", "KDN_DekId", "KDN_PreDekId", "KDN_Kategoria", 
                "KDN_Opis", "KDN_Waluta", "KDN_Razemkwota1", "KDN_Razemkwota2", "KDN_Razemkwotasys1", "KDN_Razemkwotasys2", "KDN_Typ", "KDN_NumerString", "KDN_NumerNr");
            AddExpression("case IsNull(KDN_Waluta, '') when '' then KDN_Razemkwotasys1 else KDN_Razemkwota1 end", "RazemKwota");
            AddExpression("case IsNull(KDN_Waluta, '') when '' then KDN_Razemkwotasys2 else KDN_Razemkwota2 end", "RazemOdsetki");
            // The symbol is placed inline as a SQL literal. The ?? stops Replace from being called
            // on null, and doubling each quote keeps a symbol containing an apostrophe from ending
            // the literal early.
            AddExpression("case IsNull(KDN_Waluta, '') when '' then '" + (ASymbolWalutySystemowej ?? "").Replace("'", "''") + "' else KDN_Waluta end", "Waluta");
        }

        protected override string From => "CDN.KsiDokNag A";

        /// <summary>
        /// For example, dokumentTyp 5 gives the filter "KDN_Typ=5", while 0 gives an empty filter,
        /// so rows of every type are listed.
        /// </summary>
        protected override string MandatoryFilter =>
            dokumentTyp == 0
                ? ""
                : "KDN_Typ=" + dokumentTyp;
                
        /// <summary>
        /// Numbering, decree and buffer columns are added even when the visible column set leaves
        /// them out. AddIfNotContains prevents a column from being listed twice.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("KDN_NumerString");
            fields.AddIfNotContains("KDN_NumerNr");
            fields.AddIfNotContains("KDN_DekId");
            fields.AddIfNotContains("KDN_PreDekId");
            fields.AddIfNotContains("KDN_Bufor");
            fields.AddIfNotContains("KDN_NumerPelny");
        }
    }
}
