/*
 * Declares the list item actions a strategy carries out: add, clone, edit, preview and delete
 * selected items.
 */
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Strategies
{
    public interface IListViewItemManipulationStrategy
    {
        /// <summary>
        /// This property is write-only, so the list control can be set but not read through this
        /// interface.
        /// </summary>
        IListControl ListControl { set; }

        void OnAddNewItem(AddCause cause);
        void OnAddNewItem(AddCause cause, object parameter);
        void OnCloneItem(AddCause cause);
        void OnCloneItem(AddCause cause, object parameter);
        void OnEditItem(EditCause cause, object item);
        void OnPreviewItem(EditCause cause, object item);
        void OnDeleteSelected();
    }
}
