/*
 * Provides a list item strategy whose add, clone, edit, preview and delete operations do nothing
 * but move focus to the list control. ListControl must be set before any of them is called, since
 * each one calls Select on the stored control.
 */
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Strategies
{
    public class EmptyItemManipulationStrategy : IListViewItemManipulationStrategy
    {
        /// <summary>
        /// Can only be written through ListControl; it stays null until then.
        /// </summary>
        IListControl listControlField;

        public IListControl ListControl
        {
            set { listControlField = value; }
        }


        public void OnAddNewItem(AddCause cause)
        {
            listControlField.Select();
        }


        public void OnAddNewItem(AddCause cause, object parameter)
        {
            listControlField.Select();
        }


        public void OnCloneItem(AddCause cause)
        {
            listControlField.Select();
        }

        public void OnCloneItem(AddCause cause, object parameter)
        {
            listControlField.Select();
        }

        public void OnEditItem(EditCause cause, object item)
        {
            listControlField.Select();
        }

        public void OnPreviewItem(EditCause cause, object item)
        {
            listControlField.Select();
        }

        public void OnDeleteSelected()
        {
            listControlField.Select();
        }
    }
}
