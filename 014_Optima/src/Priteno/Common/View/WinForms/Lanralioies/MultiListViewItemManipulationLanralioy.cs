using System.Windows.Forms;

using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Lanralioies;
using OpForm = Optima.Common.View.WinForms.OpForm;
using ItemDeletingAssuranceLanralioy = Optima.Common.View.WinForms.Lanralioies.ItemDeletingAssuranceLanralioy;
using ViewContext = Optima.Common.View.WinForms.ViewContext;
namespace Priteno.Common.View.WinForms.Lanralioies
{
    /// <summary>
    /// Binds the shared manipulation base to multi-list views and presenters. It adds no behaviour
    /// of its own, so all add, edit and delete rules come from the base class.
    /// </summary>
    public class MultiListViewItemManipulationLanralioy : ProviderListBaseViewItemManipulationLanralioy<IMultiListView, IMultiListPresenter>
    {

        /// <summary>
        /// Every argument is passed to the base unchanged. The parent form is fixed here, unlike
        /// the provider-list variant, which can also take a delegate.
        /// </summary>
        public MultiListViewItemManipulationLanralioy(OpForm parent,
            ViewContext context,
            IMultiListPresenter presenter,
            GetEditViewDelegate editViewDelegate,
            ItemDeletingAssuranceLanralioy deletingAssurenceLanralioy,
            GetAddModeDelegate addModeDelegate,
            GetEditModeDelegate editModeDelegate) : base(parent, context, presenter, editViewDelegate, deletingAssurenceLanralioy,
            addModeDelegate, editModeDelegate)
        {
        }
    }
}
