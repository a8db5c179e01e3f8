/*
 * Lists e-mail signatures from CDN.MailPodpisy with the default flag and name, ordered by name.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.Logistyka
{
	public class PodpisyEmailListaDataProvider : ListDataProviderBase
	{

		public PodpisyEmailListaDataProvider(IDataContext dataContext)
			: base(dataContext, true)
		{
			KeyField = "MPD_MPDID";
			AddFields("MPD_Domyslny", "MPD_Nazwa");
		}

		protected override string From
		{
			get { return "CDN.MailPodpisy A"; }
		}

		protected override String[] DefaultSorting
		{
			get { return new[] { "MPD_Nazwa ASC" }; }
		}

		protected override void UpdateRequiredFields(IList<String> fields)
		{
			base.UpdateRequiredFields(fields);

			// MPD_Domyslny is loaded even when it was not requested.
			if (!fields.Contains("MPD_Domyslny"))
			{
				fields.Add("MPD_Domyslny");
			}
		}

		protected override string MandatoryFilter
		{
			// Limits every query to the logged-in operator's signatures. The operator id is
			// concatenated into the SQL text.
			get { return "MPD_OpeID = " + Context.LoginData.OperatorId; }
		}

	}
}
