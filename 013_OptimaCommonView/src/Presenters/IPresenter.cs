/*
 * Members every presenter has: its OptimaContext, typed view lookup limited to reference types
 * implementing IView, and opening a web page by url.
 */
using Optima.Common.Enums;
using Optima.Common.Logic;
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View.Presenters {
	/// <summary>
	/// Bazowy interfejs prezentera
	/// </summary>
	public interface IPresenter {
		OptimaContext Context { get; }
		TS GetView<TS>() where TS : class, IView;
		void OpenWebPage(string url);
	}
}
