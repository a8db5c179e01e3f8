/*
 * Stores a per-control availability value, "1" by default, and gives a view the names of controls
 * whose value differs from the default. Entries are created by AdditionalSettings.UpdateSettings,
 * and only for controls that pass CanEdit.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings.Customization;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public class AvailabilitySettings : ICustomizationSettings, IApplicable
    {
      
        #region private variables
        private Dictionary<string, string> settings;
        #endregion

        public AvailabilitySettings()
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
            get { return "1"; }
        }

        public CustomSettingId SettingId
        {
            get { return CustomSettingId.Availability; }
        }

        /// <summary>
        /// Forms, tab controls and the ribbon are excluded, so they never get an availability
        /// entry.
        /// </summary>
        public bool CanEdit(Control ctr)
        {
            return (!(ctr is Form || ctr is OpTabControl || ctr is RibbonControl));            
        }

        public bool Global
        {
            get { return false;}
        }
        #endregion

        #region IApplicable Members

        /// <summary>
        /// Any value other than "1" counts, so "0" or any other string puts the control on the
        /// excluded list. An empty dictionary still results in one call, with an empty list.
        /// </summary>
        public void Apply(ICustomizableView customizableView)
        {
            var excludedControls = new List<string>();
            foreach (var kvp in settings)
            {
                if (kvp.Value != DefaultValue)
				{
					excludedControls.Add(kvp.Key);
				}
            }
            customizableView.ApplyAvailabilitySettings(excludedControls);
        }

        #endregion
    }
}
