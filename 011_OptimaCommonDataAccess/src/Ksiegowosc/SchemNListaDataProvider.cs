/*
 * Lists rows of CDN.SchKsiNag keyed by SKN_SKNId. All four plain fields are also required fields,
 * so they are loaded even when they are not chosen for display.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.Ksiegowosc
{
    public class SchemNListaDataProvider : ListDataProviderBase
    {
        public SchemNListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
			KeyField = "SKN_SKNId";

            AddFields(new[]
                          {
                              "SKN_Symbol",
                              "SKN_Nazwa",
                              "SKN_Opis",
                              "SKN_NieAktywny"
                          });
        }

        protected override string From
        {
            get { return "CDN.SchKsiNag A"; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            // Each check adds a column only when it is missing, so a list that already names it
            // keeps one copy. This runs before the base method, so the base already sees all four
            // columns.
            if (!fields.Contains("SKN_Symbol"))
                fields.Add("SKN_Symbol");
            if (!fields.Contains("SKN_Nazwa"))
                fields.Add("SKN_Nazwa");
            if (!fields.Contains("SKN_Opis"))
                fields.Add("SKN_Opis");
            if (!fields.Contains("SKN_NieAktywny"))
                fields.Add("SKN_NieAktywny");

            base.UpdateRequiredFields(fields);
        }
    }
}
