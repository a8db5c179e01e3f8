/*
 * A module service that adds nothing beyond its base constructor.
 */
namespace Optima.Common.Logic.Services
{
	public class LogistykaService : BaseModuleService
	{
		internal LogistykaService(OptimaContext context)
			: base(context)
		{
		}
	}
}
