/*
 * Lists rows of CDN.FormatyRcp keyed by FOR_ForId with name and inactive flag, and adds nothing to
 * the base required fields.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
    public class ListaFormatowRcpDataProvider : ListDataProviderBase
    {
        public ListaFormatowRcpDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "FOR_ForId";
            AddFields(new string[]{"FOR_Nazwa", "FOR_Nieaktywny"});
        }

        protected override string From
        {
            get { return "CDN.FormatyRcp A"; }
        }
    }
}
