/*
 * Lists entries from CDN.Terminy with code, name and user, keyed by TMI_Tmiid.
 */
namespace Optima.Common.DataAccess.Config
{
	using Optima.Common.DataAccess;

	public class CfgTerminyListaDataProvider : ListDataProviderBase
	{
		public CfgTerminyListaDataProvider(IDataContext dataContext)
			: base(dataContext, true)
		{
			this.KeyField = "TMI_Tmiid";
			this.AddFields(new[] { "TMI_Kod", "TMI_Nazwa", "TMI_User" });
		}

		protected override string From
		{
			get { return "CDN.Terminy A"; }
		}
	}
}
