/*
 * Registers DKM_MPDomyslne as an extra field on top of the list fields inherited from
 * DKMListaDataProvider.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
	public class DKMMiejscePracyListaDataProvider : DKMListaDataProvider
	{
		public DKMMiejscePracyListaDataProvider(IDataContext dataContext) : base(dataContext)
		{
			AddFields("DKM_MPDomyslne");
		}
	}
}
