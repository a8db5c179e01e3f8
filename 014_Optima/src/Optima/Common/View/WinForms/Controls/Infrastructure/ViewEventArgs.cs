using System;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Event data naming the view an event is about (see ViewCloseEventArgs).
    /// </summary>
    public class ViewEventArgs : EventArgs
    {
        public ViewEventArgs(IView view)
        {
            View = view;
        }

        public IView View { get; private set; }
    }
}
