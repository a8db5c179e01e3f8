/*
 * Signals that user column style definitions reference one another in a loop, raised as an
 * InvalidOperationException with a fixed message.
 */
using System;

namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    public class LoopedUserColumnStylesException : InvalidOperationException
    {
        #region Public Constructors

        public LoopedUserColumnStylesException() : base("There is a loop in user column styles definition.") { }

        #endregion
    }
}
