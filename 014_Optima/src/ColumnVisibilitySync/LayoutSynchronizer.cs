/*
 * Builds, for each operator, the list of visible columns in every registered grid by merging the
 * operator's saved layouts with the view's current and default layouts, and keeps a reset copy of
 * each operator's column visibility settings. Callers register grids with AddColumnChoice, which
 * creates one ControlEntry per grid and one SettingListItem per view type.
 * ComputeOperatorColumnViews then attaches an OperatorLayout per operator to each item, fills in
 * missing layouts, computes visibility and removes stale keys. The visibility dictionaries passed
 * in are changed in place, and RestoreSavedColumnVisibility later overwrites them with the reset
 * copy made during that computation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.Helpers;
using Optima.Common.View;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.View;
using OperatorLayouts;
using SettingListItems;
using ViewControls;

namespace ColumnVisibilitySync
{
    class LayoutSynchronizer
    {
        /// <summary>
        /// Picks which layout GetLayout reads from a column choice: Current asks for the grid's
        /// present layout, Default for its default layout.
        /// </summary>
        private enum DefaultLayout
        {
            Current = 0,
            Default = 1
        }

        private readonly ViewId _viewId;
        private readonly int _defaultOperatorId;
        /// <summary>
        /// Filled in step with _controls, one entry per AddColumnChoice call; GetLayout and
        /// FindInvalidColumnVisibility search it by CustomizationName, so the first match wins when
        /// names repeat.
        /// </summary>
        private readonly List<IColumnChoice> _columnChoices;
        private readonly ICollection<ControlEntry> _controls;
        /// <summary>
        /// Per operator, a copy of its visibility settings in which this window's columns are reset
        /// to the default layout; it is filled by CalcCurrentVisibility and read by
        /// RestoreSavedColumnVisibility.
        /// </summary>
        private readonly IDictionary<int, IDictionary<string, string>> _newColumnsVisibility;
        private readonly IViewSettingsRepository _viewSettingsRepository;
        private readonly IAdditionalSettingsRepository _additionalSettingsRepository;

        public LayoutSynchronizer(ViewId viewId, int defaultOperatorId, IViewSettingsRepository viewSettingsRepository, IAdditionalSettingsRepository additionalSettingsRepository)
        {
            _columnChoices = new List<IColumnChoice>();
            _controls = new List<ControlEntry>();
            _newColumnsVisibility = new Dictionary<int, IDictionary<string, string>>();
            _viewId = viewId;
            _defaultOperatorId = defaultOperatorId;
            _viewSettingsRepository = viewSettingsRepository;
            _additionalSettingsRepository = additionalSettingsRepository;
        }

        /// <summary>
        /// Returns the live list, so entries that callers add or remove are included in later
        /// computations.
        /// </summary>
        public ICollection<ControlEntry> Controls
        {
            get { return _controls; }
        }

        /// <summary>
        /// Stores the choice and mirrors it as a ControlEntry whose items each pair a view type
        /// name with its visibility item, in the order the choice lists them.
        /// </summary>
        public void AddColumnChoice(IColumnChoice container)
        {
            _columnChoices.Add(container);
            ControlEntry control = new ControlEntry();
            _controls.Add(control);
            control.SetCustomizationName(container.CustomizationName);
            control.SetViewName(container.MainViewName);
            control.SetViewSettingsName(container.ViewSettingsName);
            ICollection<SettingListItem> viewsTypes = control.Controls;
            foreach (KeyValuePair<string, ViewTypeVisibilityItem> visibility in container.ViewsTypes)
            {
                SettingListItem item = new SettingListItem();
                item.Name = visibility.Key;
                item.VisibilityItem = visibility.Value;
                viewsTypes.Add(item);
            }
        }

        public Dictionary<int, Dictionary<string, List<ColumnViewItem>>> ComputeOperatorColumnViews(IDictionary<int, AdditionalSettings> additionalSettings, Dictionary<string, List<ColumnViewItem>> columnViewItems)
        {
            // The order matters: operators first get their saved layouts, then defaults fill the
            // gaps, and only then can visibility be computed and stale keys removed from the
            // results.
            ClearCurrentFromPrefs(additionalSettings.Keys);
            SetLayoutFromDefaultToOpertorContainsNull();

            Dictionary<int, Dictionary<string, List<ColumnViewItem>>> result = CalcCurrentVisibility(additionalSettings, columnViewItems);
            FindInvalidColumnVisibility(additionalSettings);
            return result;
        }

        /// <summary>
        /// Has an effect only after ComputeOperatorColumnViews has filled the reset copies;
        /// operators missing from either dictionary keep their settings unchanged.
        /// </summary>
        public void RestoreSavedColumnVisibility(IDictionary<int, AdditionalSettings> additionalSettings, ICollection<object> operatorIds)
        {
            IDictionary<string, string> visibility;
            // Each element is unboxed to int, so a non-int value in operatorIds throws
            // InvalidCastException.
            foreach (int operatorId in operatorIds)
            {
                if (additionalSettings.ContainsKey(operatorId))
                {
                    visibility = additionalSettings[operatorId].ColumnVisibility.Settings;
                    if (_newColumnsVisibility.ContainsKey(operatorId))
                    {
                        // The settings are cleared before copying, so they end up exactly equal to
                        // the reset copy, and keys outside it are dropped.
                        visibility.Clear();
                        foreach (var item in _newColumnsVisibility[operatorId]) visibility[item.Key] = item.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Adds an OperatorLayout for every operator to every view type item and loads saved
        /// layouts only for operators whose ColumnVisibilityChanged value is missing or "0".
        /// </summary>
        private void ClearCurrentFromPrefs(IEnumerable<int> operatorIds)
        {
            List<int> operatorIdsWithoutLayouts = new List<int>();
            foreach (int operatorId in operatorIds)
            {
                // The default operator never loads a saved layout here;
                // SetLayoutFromDefaultToOpertorContainsNull gives it the grid's current layout.
                if (operatorId != _defaultOperatorId)
                {
                    string layout = _additionalSettingsRepository.GetPersistedValue(_viewId, CustomSettingId.ColumnVisibilityChanged, operatorId);
                    if (layout == null || layout == "0")
                    {
                        operatorIdsWithoutLayouts.Add(operatorId);
                    }
                }
            }

            foreach (ControlEntry control in _controls)
            {
                string controlName = control.GetViewName();
                foreach (SettingListItem viewTypeSetting in control.Controls)
                {
                    ICollection<OperatorLayout> operatorsLayouts = viewTypeSetting.GetItems();
                    // Entries are appended and never cleared here, so each call adds another
                    // OperatorLayout per operator.
                    foreach (int operatorId in operatorIds)
                    {
                        OperatorLayout op = new OperatorLayout();
                        op.OperatorId = operatorId;
                        operatorsLayouts.Add(op);
                        if (operatorIdsWithoutLayouts.Contains(operatorId))
                        {
                            // The key is the view settings name, with ".<view type>" added only
                            // when the view type name differs from the view name: settings "Grid"
                            // with type "Detail" gives "Grid.Detail", but a type named like the
                            // view gives "Grid".
                            string layout = _viewSettingsRepository.GetPersistedValue(operatorId, _viewId,
                                                                                      control.GetViewSettingsName() +
                                                                                      (controlName == viewTypeSetting.Name
                                                                                           ? string.Empty
                                                                                           : "." + viewTypeSetting.Name),
                                                                                      true);
                            if (layout != null)
                            {
                                op.Layout = layout;
                                // Only a non-empty saved layout marks the entry as modified; an
                                // empty one leaves it unmarked so that defaults can replace it
                                // later.
                                if (!string.IsNullOrEmpty(op.Layout))
                                {
                                    op.SetModified(true);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets each item's Caption to the default layout, gives the default operator the current
        /// layout and marks it modified, and fills every other operator's empty or null layout with
        /// the default layout without marking it.
        /// </summary>
        private void SetLayoutFromDefaultToOpertorContainsNull()
        {
            string defaultLayout;
            foreach (ControlEntry control in _controls)
            {
                foreach (SettingListItem viewTypeSetting in control.Controls)
                {
                    defaultLayout = GetLayout(control.GetCustomizationName(), viewTypeSetting.Name, DefaultLayout.Default);
                    viewTypeSetting.Caption = defaultLayout;
                    foreach (OperatorLayout op in viewTypeSetting.GetItems())
                    {
                        if (op.OperatorId == _defaultOperatorId)
                        {
                            op.Layout = GetLayout(control.GetCustomizationName(), viewTypeSetting.Name, DefaultLayout.Current);
                            op.SetModified(true);
                        }
                        else if (string.IsNullOrEmpty(op.Layout))
                        {
                            op.Layout = defaultLayout;
                        }
                    }
                }
            }

        }

        private string GetLayout(string mainName, string viewName, DefaultLayout defaultLayout)
        {
            // Looks up the first registered choice whose CustomizationName matches mainName and
            // asks it for the layout of the named view type.
            IColumnChoice container = _columnChoices.Find(item => item.CustomizationName == mainName);
            if (defaultLayout == DefaultLayout.Current) return container.GetCurrentLayoutByViewName(viewName);
            else if (defaultLayout == DefaultLayout.Default) return container.GetDefaultLayoutByViewName(viewName);
            else return string.Empty;
        }

        private Dictionary<int, Dictionary<string, List<ColumnViewItem>>> CalcCurrentVisibility(IDictionary<int, AdditionalSettings> additionalSettings, Dictionary<string, List<ColumnViewItem>> columnViewItems)
        {
            string columnName;
            Dictionary<int, Dictionary<string, List<ColumnViewItem>>> result = new Dictionary<int, Dictionary<string, List<ColumnViewItem>>>();
            Dictionary<string, List<ColumnViewItem>> gridViewColumns;
            List<ColumnViewItem> currentGridViewColumnVisibility;
            ColumnViewItem columnViewItem, resultColumnViewItem;
            IDictionary<string, string> resetColumnsVisibility;
            IDictionary<string, string> controlObjVisibility = new Dictionary<string, string>(), optColumnVisibility;
            IDictionary<string, int> dbColumnsVisibility;
            List<ColumnViewItem> gridViewNames;
            // additionalSettings must hold _defaultOperatorId and every operator id used in
            // ClearCurrentFromPrefs, and columnViewItems must hold every control's customization
            // name, or the indexers throw KeyNotFoundException.
            string defaultColumnVisibility = additionalSettings[_defaultOperatorId].ColumnVisibility.DefaultValue, masterControlName;
            int operatorId;
            bool overrideExisting = false;
            ColumnViewItemComparer comparer = new ColumnViewItemComparer();
            ColumnVisibilityHelper tickHelper = new ColumnVisibilityHelper();
            foreach (ControlEntry control in _controls)
            {
                masterControlName = control.GetCustomizationName();
                gridViewNames = columnViewItems[masterControlName];
                foreach (SettingListItem viewTypeSetting in control.Controls)
                {
                    // This dictionary is reused for every view type, so it is cleared before it is
                    // filled from the default layout held in Caption.
                    controlObjVisibility.Clear();
                    foreach (KeyValuePair<string, int> pair in tickHelper.GetColumnVisibility(viewTypeSetting.Caption, viewTypeSetting.GetGridViewNames()))
                    {
                        // A visible index of 0 or more means visible ("1"); -1 means hidden ("0").
                        controlObjVisibility[pair.Key] = pair.Value > -1 ? "1" : "0";
                    }

                    foreach (OperatorLayout op in viewTypeSetting.GetItems())
                    {
                        // Modified layouts, whether loaded from saved settings or taken as the
                        // default operator's current layout, overwrite stored visibility even if
                        // it was set explicitly.
                        overrideExisting = op.IsModified();
                        operatorId = op.OperatorId;
                        if (!result.ContainsKey(operatorId))
                        {
                            result[operatorId] = new Dictionary<string, List<ColumnViewItem>>();
                        }

                        gridViewColumns = result[operatorId];
                        if (!gridViewColumns.ContainsKey(masterControlName))
                        {
                            gridViewColumns[masterControlName] = new List<ColumnViewItem>();
                        }

                        currentGridViewColumnVisibility = gridViewColumns[masterControlName];
                        // The operator's own settings dictionary, changed in place below.
                        optColumnVisibility = additionalSettings[operatorId].ColumnVisibility.Settings;
                        dbColumnsVisibility = tickHelper.GetColumnVisibility(op.Layout, viewTypeSetting.GetGridViewNames());
                        if (!_newColumnsVisibility.ContainsKey(operatorId))
                        {
                            _newColumnsVisibility[operatorId] = new Dictionary<string, string>();
                        }

                        resetColumnsVisibility = _newColumnsVisibility[operatorId];
                        // Keys already in the reset copy are kept, so values copied on the first
                        // pass for an operator are not replaced by values changed later in this
                        // loop.
                        foreach (KeyValuePair<string, string> visibilityPair in optColumnVisibility)
                        {
                            if (!resetColumnsVisibility.ContainsKey(visibilityPair.Key))
                            {
                                resetColumnsVisibility[visibilityPair.Key] = visibilityPair.Value;
                            }
                        }

                        // Keys take the form "control,viewType,column", for example
                        // "Orders,Grid,Price", and are set to the default-layout visibility.
                        foreach (KeyValuePair<string, string> visibilityPair in controlObjVisibility)
                        {
                            resetColumnsVisibility[masterControlName + "," + viewTypeSetting.Name + "," + visibilityPair.Key] = visibilityPair.Value;
                        }

                        foreach (KeyValuePair<string, int> visibilityPair in dbColumnsVisibility)
                        {
                            columnName = masterControlName + "," + viewTypeSetting.Name + "," + visibilityPair.Key;
                            // A stored value is replaced when it is absent, when it equals the
                            // default value, or when the layout is modified; an index of 3 writes
                            // "1" and -1 writes "0".
                            if ((!optColumnVisibility.ContainsKey(columnName) || optColumnVisibility[columnName] == defaultColumnVisibility) || overrideExisting)
                            {
                                optColumnVisibility[columnName] = visibilityPair.Value > -1 ? "1" : "0";
                            }

                            // Columns that the grid does not list are still written to the
                            // settings but are left out of the returned views.
                            columnViewItem = gridViewNames.Find(columnViewItem1 => columnViewItem1.CustomizationName == columnName);
                            if (columnViewItem == null)
                            {
                                continue;
                            }

                            resultColumnViewItem = new ColumnViewItem(columnViewItem);
                            resultColumnViewItem.VisibleIndex = visibilityPair.Value;
                            currentGridViewColumnVisibility.Add(resultColumnViewItem);
                        }

                        // Items from every view type of a control go into the same list for each
                        // operator, so the list is sorted again after each pass.
                        currentGridViewColumnVisibility.Sort(comparer);
                    }
                }
            }
            tickHelper.Dispose();
            return result;
        }

        /// <summary>
        /// Removes any key whose text before the first comma names no registered choice, or whose
        /// full key is not among that choice's available columns; a key without a comma is checked
        /// as a whole.
        /// </summary>
        private void FindInvalidColumnVisibility(IDictionary<int, AdditionalSettings> additionalSettings)
        {
            string columnName;
            IColumnChoice columnChoice;
            List<string> wrongColumns = new List<string>();
            object item;
            foreach (int operatorId in additionalSettings.Keys)
            {
                IDictionary<string, string> visibility = additionalSettings[operatorId].ColumnVisibility.Settings;
                wrongColumns.Clear();
                foreach (string columnVisibilityName in visibility.Keys)
                {
                    columnName = columnVisibilityName.Split(',')[0];
                    item = _columnChoices.Find(i => i.CustomizationName == columnName);
                    if (item == null)
                    {
                        wrongColumns.Add(columnVisibilityName);
                        continue;
                    }

                    columnChoice = item as IColumnChoice;
                    ICollection<ColumnViewItem> columns = columnChoice.AvailableColumnNames;
                    item = columns.Find<ColumnViewItem>(i => i.CustomizationName == columnVisibilityName);
                    if (item == null)
                    {
                        wrongColumns.Add(columnVisibilityName);
                        continue;
                    }
                }

                // Removal waits until the scan is done, because changing a dictionary while
                // enumerating its keys throws InvalidOperationException.
                wrongColumns.ForEach((item1) => visibility.RemoveIfContains(item1));
                if (_newColumnsVisibility != null)
                {
                    if (_newColumnsVisibility.ContainsKey(operatorId))
                    {
                        IDictionary<string, string> newColumnsVisibility = _newColumnsVisibility[operatorId];
                        wrongColumns.ForEach((item2) => newColumnsVisibility.RemoveIfContains(item2));
                    }
                }
            }
        }
    }
}
