/*
 * Hides the Month and Year properties of a month edit control in the designer while its
 * UseCurrentDate flag is set. Initialize subscribes to the flag's change event. The handler
 * refreshes the component's type description, so PreFilterProperties runs again and the property
 * grid shows or hides the two properties straight away.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace MonthEditDesigners
{
    [Localizable(false)]
    internal class MonthEditDesigner : ControlDesigner
    {
        #region Private Fields

        private Optima.Common.View.WinForms.Controls.OpMonthEdit _designedOpMonthEdit;

        #endregion Private Fields

        #region Public Methods

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            _designedOpMonthEdit = (Optima.Common.View.WinForms.Controls.OpMonthEdit)component;

            _designedOpMonthEdit.UseCurrentDateChanged += OnUseCurrentDateChanged;
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);

            // When the flag is false, both properties stay in the grid.
            if (_designedOpMonthEdit.UseCurrentDate)
            {
                properties.Remove("Month");
                properties.Remove("Year");
            }
        }

        #endregion Public Methods

        private void OnUseCurrentDateChanged(object sender, EventArgs e)
        {
            TypeDescriptor.Refresh(Component);
        }
    }
}
