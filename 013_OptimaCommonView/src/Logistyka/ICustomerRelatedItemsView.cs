/*
 * View that receives its ICustomerRelatedItemsPresenter through AtatchPresenter and exposes a
 * read/write Enabled.
 */
using System;

namespace Optima.Common.View.Logistyka
{
	public interface ICustomerRelatedItemsView : IContextualView, IView, IDisposable, IProceduralView
	{
		bool Enabled { get; set; }

		void AtatchPresenter(ICustomerRelatedItemsPresenter presenter);
	}
}
