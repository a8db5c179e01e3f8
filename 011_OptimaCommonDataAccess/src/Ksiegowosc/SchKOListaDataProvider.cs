/*
 * Lists rows of CDN.OkresoweNag keyed by OkN_OkNId and makes sure OkN_NieAktywny is always loaded.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.Ksiegowosc
{
    public class SchKOListaDataProvider : ListDataProviderBase
    {
        public SchKOListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
			KeyField = "OkN_OkNId";

			AddFields(new[]
                          {
                              "OkN_Symbol",
                              "OkN_Nazwa",
                              "OkN_Uwagi",
                              "OkN_NieAktywny"
                          });
        }

        protected override string From
        {
            get { return "CDN.OkresoweNag A"; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            // The column is added before the base method runs, so the base already sees it in the
            // list. The Contains check stops it from being added twice.
            if (!fields.Contains("OkN_NieAktywny"))
                fields.Add("OkN_NieAktywny");

            base.UpdateRequiredFields(fields);
        }
    }
}
