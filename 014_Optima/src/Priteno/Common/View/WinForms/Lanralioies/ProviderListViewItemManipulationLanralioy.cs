using System;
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
    /// Binds the shared manipulation base to single provider-list views and presenters. It adds
    /// nothing beyond choosing those types and exposing two ways to supply the parent form.
    /// </summary>
    public class ProviderListViewItemManipulationLanralioy : ProviderListBaseViewItemManipulationLanralioy<IProviderListView, IProviderListPresenter>
    {

        /// <summary>
        /// Use this overload when the parent form already exists at construction. The instance is
        /// passed to the base as given.
        /// </summary>
        public ProviderListViewItemManipulationLanralioy(OpForm parent,
            ViewContext context,
            IProviderListPresenter presenter,
            GetEditViewDelegate editViewDelegate,
            ItemDeletingAssuranceLanralioy deletingAssurenceLanralioy,
            GetAddModeDelegate addModeDelegate,
            GetEditModeDelegate editModeDelegate) : base(parent, context, presenter, editViewDelegate, deletingAssurenceLanralioy,
            addModeDelegate, editModeDelegate)
        {
        }

        /// <summary>
        /// Use this overload when the parent form is not known yet. The delegate is handed to the
        /// base rather than being invoked here.
        /// </summary>
        public ProviderListViewItemManipulationLanralioy(Func<OpForm> parentDelegate,
            ViewContext context,
            IProviderListPresenter presenter,
            GetEditViewDelegate editViewDelegate,
            ItemDeletingAssuranceLanralioy deletingAssurenceLanralioy,
            GetAddModeDelegate addModeDelegate,
            GetEditModeDelegate editModeDelegate) : base(parentDelegate, context, presenter, editViewDelegate, deletingAssurenceLanralioy,
            addModeDelegate, editModeDelegate)
        {
        }
    }
}
