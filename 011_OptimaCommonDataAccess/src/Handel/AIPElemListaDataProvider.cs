// ReSharper disable CheckNamespace
namespace Optima.Common.DataAccess.Handel
{
    /// <summary>
    /// Lists CDN.TraElem rows keyed by TRE_Treid with four TRE_ columns, no joins and no row
    /// processing.
    /// </summary>
    public class AIPElemListaDataProvider : ListDataProviderBase
    {
        public AIPElemListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "TRE_Treid";
            AddFields(new[] { "TRE_Twrkod", "TRE_Twrnazwa", "TRE_Twrean", "TRE_Trnid" });
        }

        protected override string From
        {
            get { return "CDN.TraElem A"; }
        }
    }
}
