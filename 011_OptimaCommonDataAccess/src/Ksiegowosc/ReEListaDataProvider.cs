/*
 * Lists the item rows of CDN.RemanentElem that belong to one header. The header ID passed to the
 * constructor always becomes the filter.
 */
namespace Optima.Common.DataAccess.Ksiegowosc
{
    using System.Collections.Generic;
    using Optima.Common.Helpers;

    public class ReEListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Fixed at construction and used only by MandatoryFilter.
        /// </summary>
        private int _ReNID;

        public ReEListaDataProvider(IDataContext dataContext, int ReNID) : base(dataContext)
        {
            _ReNID = ReNID;
            KeyField = "REE_Reeid";
            AddFields("REE_Lp", "REE_Nazwa", "REE_Ilosc", "REE_Jm", "REE_Cena", "REE_Wartosc", "REE_Renid");
        }

        protected override string From => "CDN.RemanentElem A";

        /// <summary>
        /// No case skips the filter. An ID of 0 still produces "ReE_ReNID = 0".
        /// </summary>
        protected override string MandatoryFilter => "ReE_ReNID = " + _ReNID;

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("REE_Nazwa");
        }
    }
}
