/*
 * Provides the list of CDN.KsiDokNag rows, built from a key, fixed columns and a Waluta column
 * that fills in a label where the currency is empty. The constructor chosen controls the KDN_Typ
 * filter and the fallback currency label. The overrides give the base class the table, the filter
 * and the columns that are always required.
 */
namespace Optima.Common.DataAccess.Ksiegowosc
{
    using System.Collections.Generic;
    using Optima.Common.Helpers;

    public class KSIPZListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Holds the document type used by MandatoryFilter. It stays 0, meaning no filter, under
        /// the one-argument constructor.
        /// </summary>
        protected long dokumentTyp;

        public KSIPZListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "KDN_KdnId";
            AddFields("KDN_Numerpelny", "KDN_Datadok", "KDN_Kontonumer", "KDN_Kontonazwa", "KDN_Kategoria", 
                "KDN_Opis", "KDN_Waluta", "KDN_Razemkwota1", "KDN_Razemkwota2", "KDN_Razemkwotasys1", "KDN_Razemkwotasys2", "KDN_Typ", "KDN_NumerString", "KDN_NumerNr");
            // Rows with null or empty KDN_Waluta show PLN. All other rows show their own currency.
            AddExpression("case IsNull(KDN_Waluta, '') when '' then 'PLN' else KDN_Waluta end", "Waluta");                
        }

        public KSIPZListaDataProvider(IDataContext dataContext, long ADokumentTyp, string ASymbolWalutySystemowej) : base(dataContext)
        {
            dokumentTyp = ADokumentTyp;
            KeyField = "KDN_KdnId";
            AddFields("KDN_Numerpelny", "KDN_Datadok", "KDN_Kontonumer", "KDN_Kontonazwa", "KDN_Kategoria", 
                "KDN_Opis", "KDN_Waluta", "KDN_Razemkwota1", "KDN_Razemkwota2", "KDN_Razemkwotasys1", "KDN_Razemkwotasys2", "KDN_Typ", "KDN_NumerString", "KDN_NumerNr");
            // The given system currency replaces PLN. A null symbol becomes an empty string before
            // Replace runs, and quotes are doubled so the SQL literal stays closed.
            AddExpression("case IsNull(KDN_Waluta, '') when '' then '" + (ASymbolWalutySystemowej ?? "").Replace("'", "''") + "' else KDN_Waluta end", "Waluta");
        }

        protected override string From => "CDN.KsiDokNag A";

        /// <summary>
        /// For example, dokumentTyp 7 yields "KDN_Typ=7", and 0 yields an empty filter.
        /// </summary>
        protected override string MandatoryFilter =>
            dokumentTyp == 0
                ? ""
                : "KDN_Typ=" + dokumentTyp;
                
        /// <summary>
        /// KDN_NumerString and KDN_NumerNr are kept in the fetched columns even when they are
        /// hidden.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("KDN_NumerString");
            fields.AddIfNotContains("KDN_NumerNr");
        }
    }
}
