/*
 * Lists rows of CDN.RemanentNag, joined to ledger entries and to Zaklady so that it can show the
 * Zak_Symbol column. The WartoscTabela column depends on the RodzajKsiegowosci configuration value
 * read in the constructor. Two yes/no columns report whether the row is linked to a ledger entry
 * and whether a matching entry exists through the second join. There is no MandatoryFilter
 * override here.
 */
using System.Data;

namespace Optima.Common.DataAccess.Ksiegowosc
{
    using System;
    using System.Collections.Generic;
    using Optima.Common.DataAccess.Properties;
    using Optima.Common.Helpers;

    public class ReNListaDataProvider : ListDataProviderBase
    {
        public ReNListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "ReN_ReNId";
            AddFields("ReN_Numer", "ReN_DataSpi", "ReN_Kategoria", "ReN_KPRId", "ReN_Wartosc", "ReN_WartoscKorekta", "ReN_Rok", "Zak_Symbol");
            // The value is read once, when the provider is created. Convert.ToInt32 turns a null
            // value into 0, so a missing setting takes the else branch.
            if (Convert.ToInt32(Context.ConfigAccess.GetValue("RodzajKsiegowosci")) == 1)
                AddExpression("ReN_Wartosc", "WartoscTabela");
            else
                AddExpression("case ReN_Korekta when 0 then ReN_Wartosc else ReN_WartoscKorekta end", "WartoscTabela");
            // ZaksiegowanoBO is "Yes" whenever ReN_KPRId is set, whether or not the joined entry
            // exists.
            AddExpression("case when ReN_KPRId IS NULL then '" + Properties.Resources.YesNoString_No + "' else '" + Properties.Resources.YesNoString_Yes + "' end", "ZaksiegowanoBO");
            // ZaksiegowanoKO is "Yes" only when a C row points back to B through KPR_OrgId and
            // that row is not marked KPR_Skreslony = 1.
            AddExpression("case when C.KPR_KPRID IS NULL OR C.KPR_Skreslony = 1 then '" + Properties.Resources.YesNoString_No + "' else '" + Properties.Resources.YesNoString_Yes + "' end", "ZaksiegowanoKO");
        }

        /// <summary>
        /// Every join is a LEFT OUTER join, so a header with no ledger entry or no Zaklady row is
        /// still listed, with nulls in the joined columns.
        /// </summary>
        protected override string From => "CDN.RemanentNag A LEFT OUTER JOIN CDN.ZapisyKPR B ON " +
                                          "(A.ReN_KPRID = B.KPR_KPRID) LEFT OUTER JOIN CDN.ZapisyKPR C ON (B.KPR_KPRID = C.KPR_OrgId) LEFT OUTER JOIN " +
                                          "CDN.Zaklady D ON (A.ReN_ZakID = D.Zak_ZakID) ";
        
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("ReN_KPRId");
            fields.AddIfNotContains("Zak_Symbol");
        }
        
    }
}
