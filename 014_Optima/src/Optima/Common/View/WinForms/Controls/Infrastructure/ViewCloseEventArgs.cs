/*
 * Event data for a closing view, carrying the view and the DialogResult it closed with.
 */
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class ViewCloseEventArgs : ViewEventArgs
    {
        private readonly DialogResult dialogResult;

        public ViewCloseEventArgs(IView view, DialogResult result) : base(view)
        {
            this.dialogResult = result;
        }

        public DialogResult Result
        {
            get
            {
                return this.dialogResult;
            }
        }
    }
}
