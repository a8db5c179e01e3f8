using ControlStateAccess;

using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    /// <summary>
    /// An extended set of data properties for Windows Forms controls.
    /// </summary>
    /// <remarks>
    /// This class allows for the <see cref="Control.Enabled"/> property to be read and changed without effecting the controls current state.
    /// The real state of the property can be retrieved with the <see cref="GetRealEnabled"/> method.
    /// </remarks>
    public class EnabledManager
    {
        /// <summary>
        /// Index of the state slot passed to ControlStateAccessor. GetRealEnabled and
        /// SetRealEnabled must use the same value.
        /// </summary>
        private const int RealEnabledState = 4;

        private readonly ControlStateAccessor properties = new ControlStateAccessor();

        /// <summary>
        /// Gets the real enabled state of a control.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns>True if the control is enabled, otherwise false.</returns>
        public bool GetRealEnabled(Control control)
        {
            // The cast throws if GetState returns anything other than a boxed bool.
            return (bool)properties.GetState(control, RealEnabledState);
        }

        /// <summary>
        /// Sets the real enabled state of a control.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="realEnabled">True if set the real enabled state.</param>
        /// <remarks>
        /// This method doesn't actually change the <see cref="Control.Enabled"/> property of a control.
        /// </remarks>
        public void SetRealEnabled(Control control, bool realEnabled)
        {
            // Only the stored value changes. Control.Enabled is left as it is.
            properties.SetState(control, RealEnabledState, realEnabled);
        }
    }
}
