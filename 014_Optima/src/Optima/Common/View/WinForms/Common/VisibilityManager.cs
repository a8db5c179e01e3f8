using ControlStateAccess;

using Optima.Common.View.WinForms.Controls;

using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    /// <summary>
    /// An extended set of data properties for Windows Forms controls.
    /// </summary>
    /// <remarks>
    /// This class allows for the <see cref="Control.Visible"/> property to be read and changed without effecting the controls current state.
    /// The real state of the property can be retrieved with the <see cref="GetRealVisibility"/> method.
    /// </remarks>
    public class VisibilityManager
    {
        /// <summary>
        /// Index of the state slot passed to ControlStateAccessor. GetRealVisibility and
        /// SetRealVisibility must use the same value.
        /// </summary>
        private const int RealVisibilityState = 2;

        private readonly ControlStateAccessor properties = new ControlStateAccessor();

        /// <summary>
        /// Gets the real visibility state of a control.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns>True if the control is visible, otherwise false.</returns>
        public bool GetRealVisibility(Control control)
        {
            // The cast throws if GetState returns anything other than a boxed bool.
            return (bool)properties.GetState(control, RealVisibilityState);
        }

        /// <summary>
        /// Sets the real visibility state of a control.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="realVisibility">True if set the real visibility state.</param>
        /// <remarks>
        /// This method doesn't actually change the <see cref="Control.Visible"/> property.
        /// 
        /// If <param name="control"/> is an instance of <see cref="OpTabPage"/>, check <see cref="OpTabPage.PageVisible"/> 
        /// instead of this value, because the <see cref="OpTabPage.PageVisible"/> doesn't change the real visibility state.
        /// </remarks>
        public void SetRealVisibility(Control control, bool realVisibility)
        {
            // Only the stored value changes. Control.Visible is left as it is, and for an
            // OpTabPage this value is not what GetRealVisibilityIncludingPageVisibility reads.
            properties.SetState(control, RealVisibilityState, realVisibility);
        }

        /// <summary>
        /// Gets the real visibility state of a control including page visibility.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns>True if the control is visible, otherwise false.</returns>
        /// <remarks>
        /// <param name="control"/> is an instance of <see cref="OpTabPage"/>, <see cref="OpTabPage.PageVisible"/> property will be cheched instead of the real visibility state.
        /// </remarks>
        public bool GetRealVisibilityIncludingPageVisibility(Control control)
        {
            OpTabPage page = control as OpTabPage;

            // An OpTabPage answers from PageVisible only, and its stored real visibility is never
            // consulted.
            return page != null ? page.PageVisible : GetRealVisibility(control);
        }
    }
}
