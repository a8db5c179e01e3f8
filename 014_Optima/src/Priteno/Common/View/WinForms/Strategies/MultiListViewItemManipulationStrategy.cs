/*
 * Binds the generic provider-list item manipulation strategy to the multi-list view and presenter
 * interfaces and adds nothing of its own. All add, edit and delete behaviour comes from the base
 * class, set up by the arguments given to the constructor.
 */
using System.Windows.Forms;

using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Strategies;
using OpForm = Optima.Common.View.WinForms.OpForm;
using ItemDeletingAssuranceStrategy = Optima.Common.View.WinForms.Strategies.ItemDeletingAssuranceStrategy;
using ViewContext = Optima.Common.View.WinForms.ViewContext;
namespace Priteno.Common.View.WinForms.Strategies
{
    public class MultiListViewItemManipulationStrategy : ProviderListBaseViewItemManipulationStrategy<IMultiListView, IMultiListPresenter>
    {

        /// <summary>
        /// Passes every argument to the base constructor unchanged and in the same order.
        /// </summary>
        public MultiListViewItemManipulationStrategy(OpForm parent,
            ViewContext context,
            IMultiListPresenter presenter,
            GetEditViewDelegate editViewDelegate,
            ItemDeletingAssuranceStrategy deletingAssurenceStrategy,
            GetAddModeDelegate addModeDelegate,
            GetEditModeDelegate editModeDelegate) : base(parent, context, presenter, editViewDelegate, deletingAssurenceStrategy,
            addModeDelegate, editModeDelegate)
        {
        }
    }
}
