/*
 * Supplies the list of VAT8 declarations from CDN.DeklNag. It adds version, e-declaration status,
 * correction number and a status text to the common declarations columns. Rows are limited to one
 * DkN_TypDeklar value, VAT8 unless a caller changes TypDeklaracji and then calls UpdateSchema to
 * raise a schema change.
 */
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Deklaracje;
using Optima.Common.DataAccess;
using CDNDeklaracje;

namespace Optima.Common.DataAccess.Deklaracje
{
    public class VAT8ListaDataProvider : DeklaracjeCommonDataProvider
    {
        private int _typDeklaracji = (int)CDNDeklaracje.TypDeklarEnum.VAT8;

        public VAT8ListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            AddExpression("DkN_Wersja", "Wersja");
        }

        protected override void AddExpressionStatusEDeklaracji()
        {
            AddExpression("CDN.StatusEDeklaracji(DkN_DkNID)", "StatusEDeklaracji");
        }

        protected override void AddExpressionKorekta()
        {
            // A number of 0 shows as empty, and any other number shows its digits, so 2 gives "2".
            AddExpression("CASE DkN_Numer WHEN 0 THEN '' ELSE CAST(DkN_Numer AS VARCHAR(3)) END", "Korekta");
        }

        protected override void AddExpressionStatus()
        {
            // DkN_Zablokowana 0 shows the Obliczona resource text, and any other value shows the
            // Zamknięta text.
            AddExpression(string.Format("CASE DkN_Zablokowana WHEN 0 THEN '{0}' ELSE '{1}' END", Properties.Resources.Obliczona, Properties.Resources.Zamknięta), "Status");
        }

        protected override string From
        {
            get
            {
                return "CDN.DeklNag A ";
            }
        }

        protected override string MandatoryFilter
        {
            get 
            {
                // The integer is written straight into the SQL, so a value of 5 gives
                // "DkN_TypDeklar = 5".
                return string.Format("DkN_TypDeklar = {0}",TypDeklaracji);
            }
        }
        public int TypDeklaracji
        {
            set { _typDeklaracji = value; }
            get { return _typDeklaracji; }
        }

        public void UpdateSchema() 
        {
            RaiseSchemaChanged(true);
        }
    }
}
