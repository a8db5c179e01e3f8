/*
 * Stores a per-control required flag for data-entry editors, "0" by default, and gives a view the
 * names of the controls marked as required. Entries exist only for control types accepted by
 * CanEdit.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Lookups;
using Optima.Common.View.WinForms.Settings.Customization;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public class RequirementSettings : ICustomizationSettings, IApplicable
    {
        #region private variables
        private Dictionary<string, string> settings;        
        #endregion

        #region public properties
        public Dictionary<string, string> Settings
        {
            get
            {
                return settings;
            }
            set
            {
                settings = value;
            }
        }
        #endregion

        public RequirementSettings()
        {
            settings = new Dictionary<string, string>();
        }

        #region ICustomizationSettings Members

        public string DefaultValue
        {
            get { return "0"; }
        }

        public CustomSettingId SettingId
        {
            get { return CustomSettingId.Requirement; }
        }

        /// <summary>
        /// Only these editor types can be made required; any other control type, including labels
        /// and containers, gets no entry.
        /// </summary>
        public bool CanEdit(Control ctr)
        {
            return (ctr is OpDateEdit ||
                ctr is OpTimeEdit ||
                ctr is OpTextBox ||
                ctr is OpDropDown ||
                ctr is OpSpin ||
                ctr is OpButtonEdit ||
                ctr is OpTextArea ||
                ctr is OpLookupControl || 
                ctr is OpMruTextBox ||
                ctr is OpMultiColumnDropDown ||
                ctr is OpFilePicker ||
                ctr is OpDropDownGrid);
        }

        public bool Global
        {
            get { return false; }
        }
        #endregion

        #region IApplicable Members

        /// <summary>
        /// Any value other than "0" marks the control as required, so "1" and any other string that
        /// is not "0" behave alike. The full list is passed in one call, and it is empty when
        /// nothing is required.
        /// </summary>
        public void Apply(ICustomizableView customizableView)
        {
            var requiredControls = new List<string>();
            foreach (var kvp in settings)
            {
                if (kvp.Value != DefaultValue)
				{
					requiredControls.Add(kvp.Key);
				}
            }
            customizableView.ApplyRequirementSettings(requiredControls);
        }

        #endregion
    }
}
