/*
 * Lets a list record column settings not applied yet: a single column name for allow-show
 * settings, and a collection of names for visibility settings.
 */
using System.Collections.Generic;
using Optima.Common.View.WinForms.Settings.SettingItems;

namespace Optima.Common.View.WinForms.Settings.Customization
{
    public interface ILazyApplyCustomiaztionColumnSettings
    {
        void RegisterNotAppliedAllowShowColumnSettings(string columnName);
        void RegisterNotAppliedColumnVisibilitySettings(ICollection<string> columnName);
    }
}
