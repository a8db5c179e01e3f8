/*
 * Lists rows of CDN.SzDekNag keyed by SzD_SzDId, where each of its three plain fields is also a
 * required field.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.Ksiegowosc
{
    public class SchemNLista2DataProvider : ListDataProviderBase
    {
        public SchemNLista2DataProvider(IDataContext dataContext)
            : base(dataContext)
        {
			KeyField = "SzD_SzDId";

			AddFields(new[]{    "SzD_Symbol",
                                "SzD_Nazwa",
                                "SzD_NieAktywny"
                          });
        }

        protected override string From
        {
            get { return "CDN.SzDekNag A"; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            // Symbol, name and inactive flag are appended in that order if they are absent, before
            // the base class processes the list. They are therefore loaded even when the caller
            // left them out.
            if (!fields.Contains("SzD_Symbol"))
                fields.Add("SzD_Symbol");
            if (!fields.Contains("SzD_Nazwa"))
                fields.Add("SzD_Nazwa");
            if (!fields.Contains("SzD_NieAktywny"))
                fields.Add("SzD_NieAktywny");

            base.UpdateRequiredFields(fields);
        }
    }
}
