// IModuleViewInit: a module's view-layer registration, which ApplicationInitializer<T> calls for each
// module in ViewInits (CommonViewInit is the one this part holds). It was missing from the first
// commit; written from those two callers: screens, call lookups, configuration nodes, background jobs.
using Optima.Common.Logic;
using Optima.Common.Logic.BackgroundJobs;

namespace Optima.Common.View.WinForms
{
	public interface IModuleViewInit
	{
		void RegisterViews(ViewTypeRegistry registry);

		void RegisterCallMembers(CallRegistry registry);

		void RegisterConfigurationNodes(IConfigTreeBuilder configTreeBuilder, OptimaContext context);

		void RegisterBackgroundJobs(BackgroundJobRegistry registry);
	}
}
