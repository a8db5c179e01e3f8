/*
 * Lists payroll payments from CDN.WyplatyNag together with the employee code, name and plant
 * symbol, all taken through left outer joins. The computed sUmowa column shows one of two
 * localized texts depending on WyN_Etat. UpdateRequiredFields keeps WyN_KprID and WyN_DekID in
 * every query.
 */
using System.Collections;
using System.Collections.Generic;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.Ksiegowosc.Resources;


namespace Optima.Common.DataAccess.Ksiegowosc
{
	/// <summary>
	/// Listdataprovider dla listy Wypłat
	/// </summary>
    public class WyNListaDataProvider : ListDataProviderBase
    {	
        public WyNListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "WyN_WyNId";
            AddFields("WyN_DataWyp", "WyN_BruttoRazem", "WyN_Kategoria", "WyN_Etat", "WyN_KprID", "WyN_DekID", "WyN_RokMies", "WyN_PrcID", "PRA_Kod", "PRI_Nazwisko", "PRI_Imie1", "Zak_Symbol");
            // The texts are read once, when the provider is built, and written into the SQL as
            // quoted literals. WyN_Etat 1 gives the Etat text; any other value, including NULL,
            // gives Inne.
            AddExpression("case when WyN_Etat=1 then '" + WynListaResources.Etat + "' else '" + WynListaResources.Inne + "' end", "sUmowa");
        }

		protected override string From {
            // Only PracIdx rows with PRI_Typ 1 or 2 join, and each matching row yields its own
            // output row.
            get { return "CDN.WyplatyNag A LEFT OUTER JOIN CDN.PracKod B ON B.PRA_PraId = A.WyN_PrcID LEFT OUTER JOIN CDN.PracIdx C ON B.PRA_PraId = C.PRI_PraId AND C.PRI_Typ IN (1,2) LEFT OUTER JOIN CDN.Zaklady D ON D.Zak_ZakID = A.WyN_ZakID "; }
		}

		protected override void UpdateRequiredFields(IList<string> fields) {
            base.UpdateRequiredFields(fields);
            // Wymagane do MagnesJoin
            fields.AddIfNotContains("WyN_KprID");
            fields.AddIfNotContains("WyN_DekID");
        }
	}
}
