
/*
 * Lists countries from CDN.Kraje with code and name columns, keyed by Kra_KraID. DefaultSorting
 * returns the one-element array built in the constructor, which names Kra_Nazwa as the sort
 * column.
 */
namespace Optima.Common.DataAccess.Deklaracje
{
    public class KrajeZGDataProvider : ListDataProviderBase
    {
        private readonly string[] defaultSorting;

        public KrajeZGDataProvider(IDataContext dataContext)
            : base(dataContext, true)
        {
            defaultSorting = new string[] { "Kra_Nazwa" };
            KeyField = "Kra_KraID";
            AddFields(new string[] {
                "Kra_Kod",
                "Kra_Nazwa"
            });
        }

        protected override string From
        {
            get { return "CDN.Kraje"; }
        }

        protected override string[] DefaultSorting
        {
            get
            {
                return defaultSorting;
            }
        }
    }
}
