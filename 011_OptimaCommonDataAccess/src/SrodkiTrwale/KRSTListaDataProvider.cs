/*
 * Lists rows of CDN.KRST keyed by KRST_KRSTID, with the listed columns and a computed Standardowa
 * column. The mandatory filter keeps only rows whose KRST_StaraWersja is empty, and the default
 * order is by symbol, then by name.
 */
using System.Collections;
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.SrodkiTrwale
{
    /// <summary>
    /// Slownik KRST (Slownik grup rodzajowych srodkow trwalych i WNIP)
    /// </summary>
    public class KRSTListaDataProvider : ListDataProviderBase
    {
        private readonly string[] defaultSorting = new string[] { "KRST_Symbol", "KRST_Nazwa" };
        public KRSTListaDataProvider(IDataContext dataContext)
			: base(dataContext, true)
        {
            KeyField = "KRST_KRSTID";
            AddFields("KRST_Symbol"
                        , "KRST_Nazwa"
                        , "KRST_Stawka"
                        , "KRST_Pozycja"
                        , "KRST_Nieaktywna"
						, "KRST_StaraWersja");
            // Yields 'TAK' only when KRST_Standardowa is 1. Any other value, NULL included, gives
            // 'NIE'.
            AddExpression("CASE WHEN KRST_Standardowa = 1 THEN 'TAK' ELSE 'NIE' END", "Standardowa");
        }

		
		protected override string From
		{
			get { return "CDN.KRST A"; }
		}
		
		protected override string MandatoryFilter
		{
			get 
			{
				string mf = base.MandatoryFilter;
				// The base filter is wrapped in parentheses so that an OR inside it can't escape
				// the added condition. A base of a OR b becomes (a OR b) AND KRST_StaraWersja =
				// ''.
				if (!string.IsNullOrEmpty(mf)) mf = "(" + mf + ") AND KRST_StaraWersja = ''";
				else mf = "KRST_StaraWersja = ''";
				return mf;
			}
		}
		
		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains("KRST_Symbol");
			fields.AddIfNotContains("KRST_Nazwa");
			fields.AddIfNotContains("KRST_Nieaktywna");
		}

        protected override string[] DefaultSorting
        {
            get { return defaultSorting; }
        }
    }
}
