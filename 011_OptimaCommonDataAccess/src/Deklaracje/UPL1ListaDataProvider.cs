/*
 * Lists declarations of type 408 with a status, a kind and two validity dates. The FROM clause
 * joins CDN.DeklElem twice with no element number. MandatoryFilter then narrows d1 to element 41
 * and d2 to element 42; without that condition, every pair of elements of a declaration would give
 * a row.
 */
using System;

namespace Optima.Common.DataAccess.Deklaracje
{
    public class UPL1ListaDataProvider : DeklaracjeWebCommonDataProvider
    {
        public UPL1ListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            TypDeklaracji = 408;

            AddExpressionStatusPewnomocnictwa();
            AddExpressionRodzajPelnomocnictwa();
            AddExpressionDataPelnomocnictwaOd();
            AddExpressionDataPelnomocnictwaDo();
        }

        protected override string From
        {
            get
            {
                return "CDN.DeklNag A left outer join cdn.deklelem d1 on (A.dkn_dknid= d1.dke_dknid) left outer join cdn.deklelem d2 on (A.dkn_dknid= d2.dke_dknid)";
            }
        }

        protected void AddExpressionStatusPewnomocnictwa()
        {
            // DkN_Zablokowana 0 gives the Pelnomocnictwo_utworzone text, and any other value gives
            // Pelnomocnictwo_zamkniete.
            string expression = string.Format("CASE DkN_Zablokowana WHEN 0 THEN '{0}' ELSE '{1}' END",
                Properties.Resources.Pelnomocnictwo_utworzone,
                Properties.Resources.Pelnomocnictwo_zamkniete);

            AddExpression(expression, "StatusPelnomocnistwa");
        }

        protected void AddExpressionRodzajPelnomocnictwa()
        {
            var expression = "case when DkN_TypDeklar = 408 then 'UPL-1' else '' end";
            AddExpression(expression, "RodzajPelnomocnictwa");
        }

        protected void AddExpressionDataPelnomocnictwaOd()
        {
            // A zero value means no date and yields NULL. Any other value is converted with
            // cdn.FromClarionDate; this one reads element 41 through d1.
            var expression = "case when d1.DkE_WartoscL <> 0.0 then cdn.FromClarionDate(d1.DkE_WartoscL) else null end";
            AddExpression(expression, "DataPelnomocnictwaOd");
        }

        protected void AddExpressionDataPelnomocnictwaDo()
        {
            // Same rule as the start date, reading element 42 through d2.
            var expression = "case when d2.DkE_WartoscL <> 0.0 then cdn.FromClarionDate(d2.DkE_WartoscL) else null end";
            AddExpression(expression, "DataPelnomocnictwaDo");
        }

        protected override string MandatoryFilter
        {
            get
            {
                // Starts from the base filter and adds AND conditions d1.DkE_Numer = 41 and
                // d2.DkE_Numer = 42. These sit in WHERE rather than in the join, so a declaration
                // lacking either element is not listed.
                return DataContext.Where.Condition(base.MandatoryFilter).And.Equals("d1.DkE_Numer", 41).And.Equals("d2.DkE_Numer", 42).ToString();
            }
        }
    }
}
