/*
 * Lists document definitions from CDN.DokDefinicje with symbol, name and inactive flag; the
 * wspolny flag is passed to the base constructor unchanged.
 */
namespace Optima.Common.DataAccess.Config
{
	using Optima.Common.DataAccess;
	using Optima.Common.Helpers;

	public class CfgDefDokListaDataProvider : ListDataProviderBase
	{
		public CfgDefDokListaDataProvider(IDataContext dataContext, bool wspolny) :
			base(dataContext, wspolny)
		{
			this.KeyField = "DDF_DdfId";
			this.AddFields( new[] { "DDF_Symbol", "DDF_Nazwa", "DDF_OpeZalId", "DDf_Nieaktywna" } );
		}

		protected override string From
		{
			get
			{
				return "CDN.DokDefinicje A";
			}
		}

		protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
		{
			base.UpdateRequiredFields(fields);

			// DDf_Nieaktywna is always loaded, even when it is not displayed.
			fields.AddIfNotContains("DDf_Nieaktywna");
		}
	}
}
