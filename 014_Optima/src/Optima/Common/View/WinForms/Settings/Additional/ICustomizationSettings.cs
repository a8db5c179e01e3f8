/*
 * Describes one customization setting: its kind, a string-to-string map of values, a default
 * value, a global flag, and a per-control check of whether it may be edited.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public interface ICustomizationSettings
    {
        Dictionary<string, string> Settings { get; set; }
        string DefaultValue { get; }
        CustomSettingId SettingId { get; }
        bool CanEdit(Control ctr);
        bool Global { get; }
    }
}
