using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Represents a set of options that allow users to specify additional FlyoutPanel features and behavior.
    /// </summary>
    public class OpFlyoutPanelOptions : FlyoutPanelOptions
    {
        /// <summary>
        /// Milliseconds after showing before the panel closes itself. The setter stores any value
        /// as given, with no range check.
        /// </summary>
        private int _autoCloseTimeout;

        /// <summary>
        /// Określa liczbę milisekund, po upływie których panel zostanie automatycznie zamknięty po wyświetleniu
        /// </summary>
        [
        DXCategory(CategoryName.Behavior), Description("Określa liczbę milisekund, po upływie których panel zostanie automatycznie zamknięty po wyświetleniu"),      
        DefaultValue(0)
        ]
        public int AutoCloseTimeout
        {
            get
            {
                return _autoCloseTimeout;
            }
            set
            {
                _autoCloseTimeout = value;
            }
        }

        public OpFlyoutPanelOptions()
        {
            // Must stay equal to DefaultValue(0) so the designer omits the property when it is
            // unchanged.
            _autoCloseTimeout = 0;
        }
    }
}
