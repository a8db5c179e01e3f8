/*
 * Lists declarations directly from CDN.DeklNag, keyed by DKN_DknId. Each row has type, dates, lock
 * flag, version, e-declaration status, final flag and a status text, with row processing switched
 * on. UpdateRequiredFields makes sure the status expression and these flag columns are always
 * fetched.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Deklaracje;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using CDNDeklaracje;



namespace Optima.Common.DataAccess.Deklaracje
{
    public class ZUSListaDataProvider : ListDataProviderBase
    {
        private readonly string _statusString = "sEkrStatus";
        public ZUSListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "DKN_DknId";
            AddFields("DKN_TypDeklar", "DKN_Data", "DKN_TS_Zal","DKN_Zablokowana","DKN_DekId", "DKN_PraId", "DKN_EDekl_Status", "DKN_Wersja", "DKN_Finalna");
            // A lock value of 0 shows 'obliczona' and any other value 'zamknięta'; the alias is
            // also added as a required field below.
            AddExpression("CASE DKN_Zablokowana WHEN 0 THEN 'obliczona' ELSE 'zamknięta' END", _statusString);
            EnableRowProcessing = true;
        }

        protected override string From
        {
            get { return "CDN.DeklNag A"; }
        }
        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("DKN_Wersja");
            fields.AddIfNotContains("DKN_EDekl_Status");
            fields.AddIfNotContains(_statusString);
            fields.AddIfNotContains("DKN_TypDeklar");
            fields.AddIfNotContains("DKN_Zablokowana");
            fields.AddIfNotContains("DKN_Finalna");
            fields.AddIfNotContains("DKN_DekId"); 
        }
    }
}
