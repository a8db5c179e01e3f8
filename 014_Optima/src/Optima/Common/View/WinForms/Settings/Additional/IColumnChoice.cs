/*
 * Declares what a view exposes for column settings: lists of column items, the view's id and
 * names, layout strings looked up by view name, and methods that apply column choice, allowed
 * columns and visibility.
 */
using System.Collections.Generic;
using SettingListControlName = Optima.Common.View.WinForms.Settings.SettingItems.SettingListControlName;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public interface IColumnChoice
    {
        void ApplyColumnChoiceSetting(bool canChoose);
        List<ColumnViewItem> AvailableColumnNames { get; }
        List<ColumnViewItem> AllAvailableColumnNames { get; }
        void ApplyAllowShowColumnSetting(SettingListControlName settingListControlName);
        void ApplyColumnVisibilitySetting(SettingListControlName settingListControlName, bool changed);
        int MainViewId { get; }
        string MainViewName { get; }
        string CustomizationName { get; }
        IDictionary<string, ViewTypeVisibilityItem> ViewsTypes { get; }
        string GetDefaultLayoutByViewName(string viewName);
        string GetCurrentLayoutByViewName(string viewName);
        /// <summary>
        /// The column is returned as a general Component, so this contract is not tied to any
        /// particular grid column type.
        /// </summary>
        System.ComponentModel.Component GetColumnByName(string viewName, string columnName);
        string ViewSettingsName { get; }
    }
}
