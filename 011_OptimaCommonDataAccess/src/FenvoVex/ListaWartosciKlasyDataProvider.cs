/*
 * Lists rows of CDN.OAtrybutyKlasyElem keyed by AKE_AKEId with the AKE_Wartosc and AKE_AtkId
 * columns, and uses the base defaults for filtering and sorting.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
    public class ListaWartosciKlasyDataProvider : ListDataProviderBase
    {
        public ListaWartosciKlasyDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "AKE_AKEId";
            AddFields(new string[]{"AKE_Wartosc", "AKE_AtkId"});
        }

        protected override string From
        {
            get { return "CDN.OAtrybutyKlasyElem A"; }
        }

    }
}
