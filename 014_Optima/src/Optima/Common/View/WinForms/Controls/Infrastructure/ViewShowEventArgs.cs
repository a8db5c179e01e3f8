using System.ComponentModel;
using Optima.Common.View;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Raised before a view (the drop-down's new-item view) is shown: handlers may prepare the view
    /// or cancel the showing. The caller disposes the arguments when the showing is over.
    /// </summary>
    public class ViewShowEventArgs : CancelEventArgs, System.IDisposable
    {
        public ViewShowEventArgs(IView view)
        {
            View = view;
        }

        public IView View { get; private set; }

        public void Dispose()
        {
            View = null;
        }
    }
}
