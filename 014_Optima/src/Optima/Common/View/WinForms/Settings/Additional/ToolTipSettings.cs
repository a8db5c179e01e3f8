/*
 * Stores a custom tooltip text per control and passes the non-empty ones to a view. Global is true
 * here, unlike the other settings in this document.
 */
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Lookups;
using Optima.Common.View.WinForms.Settings.Customization;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public class ToolTipSettings : ICustomizationSettings, IApplicable
    {

     
        #region private variables
        private Dictionary<string, string> settings;
        #endregion

        public ToolTipSettings()
        {
            settings = new Dictionary<string, string>();
        }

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

        #region ICustomizationSettings Members


        public string DefaultValue
        {
            get { return string.Empty; }
        }

        public CustomSettingId SettingId
        {
            get { return CustomSettingId.ToolTip; }
        }

        /// <summary>
        /// Any BaseControl except a label can carry a tooltip.
        /// </summary>
        public bool CanEdit(Control ctr)
        {
            return (ctr is BaseControl) && !(ctr is OpLabel);
        }

        public bool Global
        {
            get { return true; }
        }
        #endregion

        #region IApplicable Members

        /// <summary>
        /// Builds a name-to-text map of the entries whose text is not empty and hands it to the
        /// view in one call. Add cannot collide, because the keys come from a single dictionary.
        /// Example: {a: "", b: "Hint"} passes only {b: "Hint"}.
        /// </summary>
        public void Apply(ICustomizableView customizableView)
        {
            var allModified = new Dictionary<string, string>();
            foreach (var kvp in settings)
            {
                if (kvp.Value != DefaultValue)
                {
					allModified.Add(kvp.Key, kvp.Value);
                }
            }
            customizableView.ApplyToolTipSettings(allModified);
        }

        #endregion
    }
}
