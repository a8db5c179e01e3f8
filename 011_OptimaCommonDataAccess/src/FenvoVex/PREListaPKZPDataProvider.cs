/*
 * Provides a lighter employee list from CDN.Pracidx alone, with no joins, keyed by PRI_PraId and
 * sorted by PRI_Kod by default.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.ProviderResources;

namespace Optima.Common.DataAccess.FenvoVex
{
    public class PREListaPKZPDataProvider : ListDataProviderBase
    {
        public PREListaPKZPDataProvider(IDataContext dataContext) : base(dataContext)
        {

            using (Tracer tracer = new Tracer())
            {

                KeyField = "PRI_PraId";
                AddFields(new string[] { "PRI_Kod", "PRI_Typ", "PRI_Nazwisko", "PRI_Imie1", "PRI_PriId", "PRI_Archiwalny", "PRI_ParentId", "PRI_Nadrzedny" });
            }

        }

        protected override string From
        {
            get { return "CDN.Pracidx A"; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            // The base rules run first; the lines after them make sure the key, parent and archive
            // columns are selected even when the list does not show them.
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("PRI_PraId");
            fields.AddIfNotContains("PRI_Nadrzedny");
            fields.AddIfNotContains("PRI_ParentId");
            fields.AddIfNotContains("PRI_Archiwalny");
        }

         //String tablica z kolumnami domyślnego sortowania
        protected override string[] DefaultSorting
        {
            // A new array is built on each read, so a caller changing the returned array does not
            // alter later defaults.
            get { return new string[]{"PRI_Kod"}; }
        }

    }
}
