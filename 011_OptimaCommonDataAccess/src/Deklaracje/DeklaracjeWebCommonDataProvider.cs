/*
 * Base for declaration lists filtered by one settable type code. It adds version and quarter
 * columns and replaces the status texts with resources from this assembly. Derived lists set
 * TypDeklaracji in their constructors.
 */
using L = Optima.Common.DataAccess.Properties.Resources;
namespace Optima.Common.DataAccess.Deklaracje
{
    /// <summary>
    /// Provider listy deklaracji "WEB" bazowy.
    /// </summary>
    public class DeklaracjeWebCommonDataProvider : DeklaracjeCommonDataProvider
    {
        public DeklaracjeWebCommonDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            AddExpression(@"DkN_Wersja", "Wersja");
            AddExpressionKwartal();
        }

        protected void AddExpressionKwartal()
        {
            // Integer division maps months to quarters: month 5 gives (5-1)/3+1 = 2 and month 12
            // gives 4. A month part of 0 gives 1, because -1/3 truncates to 0.
            AddExpression(@"(DkN_RokMiesiac%100-1)/3+1", "Kwartal");
        }

        protected override void AddExpressionKorekta()
        {
            AddExpression(@"CASE DkN_Numer WHEN 0 THEN '' ELSE CAST(DkN_Numer AS VARCHAR(3)) END", "Korekta");
        }

        protected override void AddExpressionStatus()
        {
            // DkN_Zablokowana 0 shows the Obliczona resource; any other value shows the Zamknięta
            // resource.
            AddExpression(string.Format(@"CASE DkN_Zablokowana WHEN 0 THEN '{0}' ELSE '{1}' END", L.Obliczona, L.Zamknięta), "Status");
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
                // The getter reads TypDeklaracji each time it is evaluated. So the filter compares
                // with 0, the property's default, until a derived constructor or caller assigns a
                // type.
                return "DkN_TypDeklar = " + TypDeklaracji;
            }
        }

        public int TypDeklaracji { get; set; }

        public void UpdateSchema()
        {
            RaiseSchemaChanged(true);
        }
    }
}
