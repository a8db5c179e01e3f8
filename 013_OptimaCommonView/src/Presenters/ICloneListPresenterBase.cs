/*
 * Adds Clone to list presenters, taking an args type constrained to BasicListItemAddingEventArgs,
 * as adding uses.
 */
using Optima.Common.View.Presenters.ListEventArgs;
namespace Optima.Common.View.Presenters {
	public interface ICloneListPresenterBase<TItemAddingEventArgs> where TItemAddingEventArgs : BasicListItemAddingEventArgs {
		void Clone(TItemAddingEventArgs e);
	}
}
