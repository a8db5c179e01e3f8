/*
 * Lists CDN.MiejscaUzytkowania rows keyed by MUz_MUzID, with name and inactive flag, sorted by
 * name by default.
 */
using System.Collections;
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.SrodkiTrwale
{
	public class MUzListaDataProvider : ListDataProviderBase
	{
        private readonly string[] defaultSorting = new string[] { "MUz_Nazwa" };
		public MUzListaDataProvider(IDataContext dataContext)
            : base(dataContext, false)
        {
		    KeyField = "MUz_MUzID";
			AddFields("MUz_Nazwa"
                , "MUz_Nieaktywne");
		}

		
		protected override string From
		{
			get { return "CDN.MiejscaUzytkowania A"; }
		}
		
		/// <summary>
		/// Adds the name and inactive flag to the required fields, skipping any that are already in
		/// the list.
		/// </summary>
		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains("MUz_Nazwa");
			fields.AddIfNotContains("MUz_Nieaktywne");
		}

        protected override string[] DefaultSorting
        {
            get { return defaultSorting; }
        }
	}
}
