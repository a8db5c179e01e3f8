/*
 * Lists rows of CDN.OAtrybutyGrupy keyed by ATG_ATGId with the name column. Rows are sorted by
 * ATG_Nazwa unless another order is chosen.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
    public class ListaGrupAtrybutowDataProvider : ListDataProviderBase
    {
        public ListaGrupAtrybutowDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "ATG_ATGId";
            AddFields(new string[]{"ATG_Nazwa"});
        }

        protected override string[] DefaultSorting
        {
            get { return new string[]{"ATG_Nazwa"}; }
        }

        protected override string From
        {
            get { return "CDN.OAtrybutyGrupy A"; }
        }
    }
}
