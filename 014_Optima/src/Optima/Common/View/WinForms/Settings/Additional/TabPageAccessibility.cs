/*
 * Holds per-operator show or hide values for tab pages, keyed by control name, and applies them to
 * OpTabPage controls of a customizable view. A stored value equal to DefaultValue shows the page,
 * and any other value hides it. DefaultValue is the text of Accessible's number, which is "0".
 * Apply walks the whole dictionary over a view, while ApplySingle handles one control at a time.
 */
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings.Customization;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public class TabPageAccessibility : ICustomizationSettings, IApplicable
    {
        public enum Accessibility
        {
            Accessible,
            Inaccessible
        }

        private Dictionary<string, string> _settings;
        private string _defaultValue;

        public Dictionary<string, string> Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        public string DefaultValue
        {
            get { return _defaultValue; }
        }

        public CustomSettingId SettingId { get { return CustomSettingId.TabPageAccesibility; } }

        public bool CanEdit(Control ctr)
        {
            return false;
        }

        public bool Global
        {
            get { return false; }
        }

        public void Apply(ICustomizableView customizableView)
        {
            // Each key is searched for recursively among the view's controls, and every match must
            // be an OpTabPage because the foreach casts each control it finds. Example: {"pageA":
            // "1"} hides pageA and {"pageA": "0"} shows it.
            foreach (var setting in _settings)
            {
                foreach (OpTabPage opTapPage in customizableView.AsControl.Controls.Find(setting.Key, true))
                    opTapPage.PageVisible = setting.Value == _defaultValue;
            }
        }

        public void ApplySingle(Control control)
        {
            if (_settings.ContainsKey(control.Name) && control is OpTabPage)
            {
                (control as OpTabPage).PageVisible = _settings[control.Name] == _defaultValue;
            }
        }

        public bool Editable(Control control)
        {
            return control is OpTabPage;
        }

        public TabPageAccessibility()
        {
            _settings = new Dictionary<string, string>();
            _defaultValue = ((int)Accessibility.Accessible).ToString();
        }
    }
}
