/*
 * Lists statement headers from CDN.ZestKsiNag, with unit-type and statement-type names taken from
 * two dictionary functions. The left outer joins keep headers whose type id has no dictionary
 * entry, and give them a NULL name. In lookup mode the mandatory filter hides headers with
 * ZKN_Nieaktywne set; otherwise the base filter applies unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Optima.Common.DataAccess.Ksiegowosc
{
    #region Dostęp do danych

    /// <summary>
    /// Listdataprovider dla tabelki listy zestawień
    /// </summary>
    public class ListaZestawienDataProvider : ListDataProviderBase
    {
        public ListaZestawienDataProvider(IDataContext dataContext, bool lookupMode)
            : base(dataContext)
        {
            // Fixed at construction and read by MandatoryFilter on each query.
            lookUp = lookupMode;
            KeyField = "ZKN_ZKNId";
            AddFields("ZKN_Symbol",
                "ZKN_Nazwa",
                "ZKN_TS_Oblicz",
                "ZKN_TypZest",
                "ZKN_Nieaktywne");

            AddExpression("B.Nazwa", "Jednostka");
            AddExpression("C.Nazwa", "Zestawienie");
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            // The type and the inactive flag are fetched even when they are not displayed, so
            // every row carries them.
            if (!fields.Contains("ZKN_TypZest"))
                fields.Add("ZKN_TypZest");
            if (!fields.Contains("ZKN_Nieaktywne"))
                fields.Add("ZKN_Nieaktywne");

 	        base.UpdateRequiredFields(fields);
        }

        protected override string From
        {
            get { return "CDN.ZestKsiNag A left outer join CDN.SFJednostki() B on (ZKN_TypJednostki = B.id) left outer join  CDN.SFZestawienia() C on (ZKN_TypZestawienia = C.id)"; }
        }

        readonly bool lookUp;

        /// <summary>
        /// In lookup mode this replaces the base filter rather than adding to it.
        /// </summary>
        protected override string MandatoryFilter
        {
            get
            {
                if (lookUp)
                    return "ZKN_Nieaktywne = 0";
                return base.MandatoryFilter;
            }
        }
    }
    #endregion
}
