/*
 * Static wrappers that create a new Optima service scope for each call, await the scoped KSeF
 * token service's get, add-or-update or delete-all, and dispose the scope afterwards.
 */
using System.Threading.Tasks;
using Optima.Common.Logic.ApiIntegration;

namespace Optima.Common.Logic.KSeF
{
	public static class KSeFTokenService
	{
		public static async Task<string> GetKSeFToken()
		{
			using (var optimaServiceScope = OptimaContext.Instance.Services.CreateScope())
			{
				return await optimaServiceScope.KSeFTokenService.GetKSeFToken();
			}
		}
		
		public static async Task AddOrUpdate(string ksefToken)
		{
			using (var optimaServiceScope = OptimaContext.Instance.Services.CreateScope())
			{
				await optimaServiceScope.KSeFTokenService.AddOrUpdate(ksefToken);
			}
		}
		
		public static async Task DeleteAll()
		{
			using (var optimaServiceScope = OptimaContext.Instance.Services.CreateScope())
			{
				await optimaServiceScope.KSeFTokenService.DeleteAll();
			}
		}
	}
}
