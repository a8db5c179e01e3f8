/*
 * Carries a new item's text to handlers of a cancelable event, so a handler can refuse the item by
 * setting Cancel.
 */
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class NewDropDownItemEventArgs : CancelEventArgs
    {
        private readonly string newItem;

        public NewDropDownItemEventArgs(string newItem)
        {
            this.newItem = newItem;
        }

        public string NewItem
        {
            get { return newItem; }
        }
    }
}
