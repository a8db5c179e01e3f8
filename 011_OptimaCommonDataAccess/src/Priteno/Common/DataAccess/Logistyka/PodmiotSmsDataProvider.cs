/*
 * Subject provider for the SMS case: it adds nothing of its own and passes PodmiotDla.Sms and the
 * four filter strings to PodmiotWithExtraColumnDataProvider.
 */
using Optima.Common.DataAccess.Common;

namespace Optima.Common.DataAccess.Logistyka
{
	public class PodmiotSmsDataProvider : PodmiotWithExtraColumnDataProvider
	{
		public PodmiotSmsDataProvider(IDataContext dataContext, string filterKnt, string filterPra, string filterUrz, string filterBnk)
			: base(dataContext, PodmiotDla.Sms, filterKnt, filterPra, filterUrz, filterBnk)
		{
		}
	}
}
