// TabulatorSettings: missing from the first commit; written from AdditionalSettings, from
// AdditionalSettDesignView (which sets "0" for the controls it hides or locks, and keeps the entries
// beside the requirement ones) and from ICustomizableView.ApplyTabulatorSettings(lockedTab).
using Optima.Common.View.WinForms.Settings.Customization;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    /// <summary>
    /// Stores which input controls are skipped by the Tab key. "0" means the control keeps its
    /// tab stop; any other value locks it.
    /// </summary>
    public class TabulatorSettings : ICustomizationSettings, IApplicable
    {
        private Dictionary<string, string> settings;

        public TabulatorSettings()
        {
            settings = new Dictionary<string, string>();
        }

        public Dictionary<string, string> Settings
        {
            get { return settings; }
            set { settings = value; }
        }

        public string DefaultValue
        {
            get { return "0"; }
        }

        public CustomSettingId SettingId
        {
            get { return CustomSettingId.Tabulator; }
        }

        /// <summary>
        /// The same data-entry editors that can be made required.
        /// </summary>
        public bool CanEdit(Control ctr)
        {
            return new RequirementSettings().CanEdit(ctr);
        }

        public bool Global
        {
            get { return false; }
        }

        public void Apply(ICustomizableView customizableView)
        {
            var lockedTab = new List<string>();
            foreach (var kvp in settings)
            {
                if (kvp.Value != DefaultValue)
                {
                    lockedTab.Add(kvp.Key);
                }
            }
            customizableView.ApplyTabulatorSettings(lockedTab);
        }
    }
}
