/*
 * Builds the declaration header list from CDN.DeklNag, keyed by DKN_DknId. It adds SQL-computed
 * year, correction number, status text and e-declaration status, and declares FromDate, ToDate and
 * Rodzaj as custom fields. UpdateRequiredFields makes the version, employee, period, number,
 * status, type and final-flag columns load on every query.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;
 

namespace Optima.Common.DataAccess.Deklaracje
{
    public class DKNListaDataProvider : ListDataProviderBase
    {
        public DKNListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            this.KeyField = "DKN_DknId";
            this.AddFields("DKN_TS_Zal", "DKN_EDekl_Datawyslania", "DKN_Zablokowana", "DKN_DekId", "DKN_Rokmiesiac", "DKN_Wersja", "DKN_EDekl_Statusopis", "DKN_EDekl_Status",
                           "DKN_Numer", "DKN_PraId", "DKN_TypDeklar", "DKN_Finalna");
            // Integer division drops the month: 202403 / 100 gives 2024.
            this.AddExpression("DKN_Rokmiesiac / 100", "lEkrRok");
            // Number 0 shows as an empty string, and a number such as 2 shows as '2'.
            this.AddExpression("CASE DkN_Numer WHEN 0 THEN '' ELSE CAST(DkN_Numer AS VARCHAR(3)) END", "Korekta");
            this.AddExpression("CASE DkN_Zablokowana WHEN 0 THEN 'obliczona' ELSE 'zamknięta' END", "Status");
            // Computed per row by the database function CDN.StatusEDeklaracji, which is passed the
            // row's key.
            this.AddExpression("CDN.StatusEDeklaracji(DkN_DkNID)", "StatusEDeklaracji");
            this.DeclareCustomFields("FromDate", "ToDate", "Rodzaj");
        }

        protected override string From
        {
            get { return "CDN.DeklNag A"; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("DKN_Wersja");
            fields.AddIfNotContains("DKN_PraId");
            fields.AddIfNotContains("DKN_Zablokowana");
            fields.AddIfNotContains("DKN_Rokmiesiac");
            fields.AddIfNotContains("DKN_Numer");
            fields.AddIfNotContains("DKN_EDekl_Status");
            fields.AddIfNotContains("DKN_DekId");
            fields.AddIfNotContains("DKN_TypDeklar");
            fields.AddIfNotContains("DKN_Finalna");
        }
    }
}
