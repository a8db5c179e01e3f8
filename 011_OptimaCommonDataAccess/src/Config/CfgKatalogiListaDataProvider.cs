/*
 * Lists catalogue entries from CDN.Katalogi with symbol, name and default flag, keyed by
 * KTL_KTLId.
 */
namespace Optima.Common.DataAccess.Config
{
	using System.Collections.Generic;
	using Optima.Common.DataAccess;
	using Optima.Common.DataAccess.Querying;
	using Optima.Common.DataAccess.Properties;
	using Optima.Common.Helpers;

	public class CfgKatalogiListaDataProvider : ListDataProviderBase
	{
		public CfgKatalogiListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			this.KeyField = "KTL_KTLId";
			this.AddFields(new[] { "KTL_Symbol", "KTL_Nazwa", "KTL_Domyslny"});
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);

			// KTL_Domyslny is always loaded, so the default flag is available even when its column
			// is hidden.
			fields.AddIfNotContains("KTL_Domyslny");
		}

		protected override string From
		{
			get { return "CDN.Katalogi A"; }
		}
	}
}
