/*
 * Keeps per-operator visibility flags by control name and turns them into a list of hidden
 * controls for the view. Only the value "1" counts as visible. Forms, tab controls and ribbons
 * cannot be edited.
 */
using Optima.Common.View.WinForms.Settings.Customization;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public class VisibilitySettings : ICustomizationSettings, IApplicable
    {
        private Dictionary<string, string> _settings;

        public Dictionary<string, string> Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        public string DefaultValue
        {
            get { return "1"; }
        }

        public CustomSettingId SettingId
        {
            get { return CustomSettingId.Visibility; }
        }

        public bool CanEdit(Control ctr)
        {
            return !(ctr is Form || ctr is OpTabControl || ctr is RibbonControl);
        }

        public bool Global
        {
            get { return false; }
        }

        public void Apply(ICustomizableView customizableView)
        {
            List<string> hidden = new List<string>();
            // Any value other than "1" hides the control, so {"btnA": "1", "btnB": "0"} yields
            // ["btnB"]. An empty dictionary still calls the view, with an empty list.
            foreach (KeyValuePair<string, string> control in _settings)
            {
                if (control.Value != this.DefaultValue)
                    hidden.Add(control.Key);
            }
                    
            customizableView.ApplyVisibilitySettings(hidden);
        }

        public VisibilitySettings()
        {
            _settings = new Dictionary<string, string>();
        }
    }
}
