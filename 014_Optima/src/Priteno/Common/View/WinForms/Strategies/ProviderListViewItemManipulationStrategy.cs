/*
 * Specializes the generic provider-list item manipulation strategy for the provider-list view and
 * presenter interfaces. It adds no members beyond two constructors that forward to matching base
 * overloads. One takes the parent form directly and the other takes a delegate that returns it.
 * Both pass the context, presenter, edit-view delegate, deletion-confirmation strategy and
 * add/edit mode delegates through unchanged.
 */
using System;
using System.Windows.Forms;

using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Strategies;
using OpForm = Optima.Common.View.WinForms.OpForm;
using ItemDeletingAssuranceStrategy = Optima.Common.View.WinForms.Strategies.ItemDeletingAssuranceStrategy;
using ViewContext = Optima.Common.View.WinForms.ViewContext;
namespace Priteno.Common.View.WinForms.Strategies
{
    public class ProviderListViewItemManipulationStrategy : ProviderListBaseViewItemManipulationStrategy<IProviderListView, IProviderListPresenter>
    {

        public ProviderListViewItemManipulationStrategy(OpForm parent,
            ViewContext context,
            IProviderListPresenter presenter,
            GetEditViewDelegate editViewDelegate,
            ItemDeletingAssuranceStrategy deletingAssurenceStrategy,
            GetAddModeDelegate addModeDelegate,
            GetEditModeDelegate editModeDelegate) : base(parent, context, presenter, editViewDelegate, deletingAssurenceStrategy,
            addModeDelegate, editModeDelegate)
        {
        }

        /// <summary>
        /// Use this overload when you have a function that produces the parent form rather than the
        /// form itself. The delegate goes to the base as is and is not invoked here.
        /// </summary>
        public ProviderListViewItemManipulationStrategy(Func<OpForm> parentDelegate,
            ViewContext context,
            IProviderListPresenter presenter,
            GetEditViewDelegate editViewDelegate,
            ItemDeletingAssuranceStrategy deletingAssurenceStrategy,
            GetAddModeDelegate addModeDelegate,
            GetEditModeDelegate editModeDelegate) : base(parentDelegate, context, presenter, editViewDelegate, deletingAssurenceStrategy,
            addModeDelegate, editModeDelegate)
        {
        }
    }
}
