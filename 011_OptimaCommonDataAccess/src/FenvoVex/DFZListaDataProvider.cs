/*
 * Lists rows of CDN.DefinicjaZmian keyed by DFZ_DfzId with name and standard flag, and sets no
 * default sorting of its own.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
    public class DFZListaDataProvider : ListDataProviderBase
    {
        public DFZListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "DFZ_DfzId";
            AddFields(new string[]{"DFZ_Nazwa", "DFZ_Standardowy"});
        }

        protected override string From
        {
            get { return "CDN.DefinicjaZmian A"; }
        }

        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // The standard flag is added after the base has filled the list, so it is read even
            // when it is not displayed.
            fields.Add("DFZ_Standardowy");
        }
    }
}
