using System;
using System.ComponentModel;

namespace Optima.Common
{
	/// <summary>
	/// Raises list events through the invoker so bound controls are notified on their own thread.
	/// </summary>
	public class SyncrhonizedBindingList<T> : BindingList<T>
	{
		private readonly IThreadInvoker _threadInvoker;

		public SyncrhonizedBindingList(IThreadInvoker threadInvoker)
		{
			_threadInvoker = threadInvoker;
		}

		protected override void OnAddingNew(AddingNewEventArgs e)
		{
			// BeginInvoke queues the event, so handlers run after this call returns and may see
			// later list state.
			_threadInvoker.BeginInvoke((Action<AddingNewEventArgs>)BaseOnAddingNew, e);
		}

		protected override void OnListChanged(ListChangedEventArgs e)
		{
			_threadInvoker.BeginInvoke((Action<ListChangedEventArgs>)BaseOnListChanged, e);
		}

		// Mono's Control.BeginInvoke calls a delegate bound to a base method virtually (the override again): these raise the base events.
		private void BaseOnAddingNew(AddingNewEventArgs e) => base.OnAddingNew(e);

		private void BaseOnListChanged(ListChangedEventArgs e) => base.OnListChanged(e);
	}
}
