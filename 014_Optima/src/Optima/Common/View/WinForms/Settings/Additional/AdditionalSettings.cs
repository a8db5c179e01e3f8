/*
 * Groups thirteen per-view customization setting objects, each holding a dictionary from a control
 * or column customization name to a string value, and carries them through the view's lifecycle.
 * UpdateSettings walks a customizable view's controls and adds a default entry for any name a
 * setting can edit but does not yet hold, leaving stored values untouched. Apply pushes the stored
 * values into a view, with the two list settings applied before the rest. Clone gives independent
 * copies of every dictionary, and GetCustomizationSettingByCustomSettingId finds a setting object
 * by its id through a map built on first use.
 */
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.Settings.Customization;
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Lookups;
using Optima.Common.View.WinForms.Controls;
using DevExpress.XtraBars.Ribbon;
using System.Diagnostics;
using Optima.Common.View.WinForms.Common;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public class AdditionalSettings
    {
        #region private variables
        /// <summary>
        /// Lazily filled map from each setting's SettingId to its object. The setting objects are
        /// created once in the constructor and have private setters, and Clone replaces only their
        /// dictionaries, so the map never needs rebuilding.
        /// </summary>
        private Dictionary<CustomSettingId, ICustomizationSettings> customSettingIdToSettings;

        /// <summary>
        /// DebuggerBrowsable Never hides these backing fields in the debugger, so each setting is
        /// shown once, through its public property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VisibilitySettings visibility;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ToolTipSettings toolTip;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AvailabilitySettings availability;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RequirementSettings requirement;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ColumnChoiceSettings columnChoice;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AllowShowColumnSettings allowShowColumn;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ColumnVisibilitySetting columnVisibility;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ColumnRequirementSetting columnRequirement;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RibbonItemAvailabilitySetting ribbonItemAvailability;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RibbonItemVisibilitySetting ribbonItemVisibility;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TabulatorSettings tabulator;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ListCustomizationSettings listCustomization;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ListCustomizationAvailabilitySettings listCustomizationAvailability;
        #endregion
        #region public properties
        /// <summary>
        /// Setters are private, so the setting objects are fixed after InitSettings; callers change
        /// values through each object's Settings dictionary instead.
        /// </summary>
        public VisibilitySettings Visibility
        {
            get
            {
                return visibility;
            }
            private set
            {
                visibility = value;
            }
        }
        public ToolTipSettings ToolTip
        {
            get
            {
                return toolTip;
            }
            private set
            {
                toolTip = value;
            }
        }
        public AvailabilitySettings Availability
        {
            get
            {
                return availability;
            }
            private set
            {
                availability = value;
            }
        }
        public RequirementSettings Requirement
        {
            get
            {
                return requirement;
            }
            private set
            {
                requirement = value;
            }
        }
        public ColumnChoiceSettings ColumnChoice
        {
            get
            {
                return columnChoice;
            }
            private set
            {
                columnChoice = value;
            }
        }
        public AllowShowColumnSettings AllowShowColumn
        {
            get
            {
                return allowShowColumn;
            }
            private set
            {
                allowShowColumn = value;
            }
        }
        public ColumnVisibilitySetting ColumnVisibility
        {
            get
            {
                return columnVisibility;
            }
            private set
            {
                columnVisibility = value;
            }
        }
        public ColumnRequirementSetting ColumnRequirement
        {
            get
            {
                return columnRequirement;
            }
            private set
            {
                columnRequirement = value;
            }
        }
        public RibbonItemAvailabilitySetting RibbonItemAvailability
        {
            get
            {
                return ribbonItemAvailability;
            }
            private set
            {
                ribbonItemAvailability = value;
            }
        }
        public RibbonItemVisibilitySetting RibbonItemVisibility
        {
            get
            {
                return ribbonItemVisibility;
            }
            private set
            {
                ribbonItemVisibility = value;
            }
        }
        public TabulatorSettings Tabulator
        {
            get
            {
                return tabulator;
            }
            private set
            {
                tabulator = value;
            }
        }
        public ListCustomizationSettings ListCustomization
        {
            get
            {
                return listCustomization; 
            }
            private set
            {
                listCustomization = value;
            }
        }
        public ListCustomizationAvailabilitySettings ListCustomizationAvailability
        {
            get 
            {
                return listCustomizationAvailability; 
            }
            private set
            {
                listCustomizationAvailability = value;
            }
        }
        #endregion

        /// <summary>
        /// InitSettings creates one fresh object per setting, so no setting property is null after
        /// construction.
        /// </summary>
        public AdditionalSettings()
        {
            InitSettings();
        }

        /// <summary>
        /// Registers defaults for a view so that every editable control and column has an entry in
        /// each setting that applies to it. The shared SettingsControlManager is pointed at each
        /// control before CanModify runs, because CanModify judges the current control against the
        /// view's mode types and its default customization flag. Entries are only added when
        /// missing, so calling this again on the same view keeps saved values and only picks up new
        /// controls.
        /// </summary>
        public void UpdateSettings(ICustomizableView customizableView)
        {
            // AvailableSettings builds a new array on every read, so it is taken once, outside the
            // loop.
            ICustomizationSettings[] availableSettings = AvailableSettings;

            var settingsControlManager = new SettingsControlManager();
            foreach (Control control in new ControlRecursiveTraverser(customizableView.AsControl).GetControls())
            {
                settingsControlManager.SetControl(control);
                if (settingsControlManager.CanModify(customizableView.AsControl, customizableView.ControlModeTypes, customizableView.EnableUserCustomizationByDefault) 
                    && !string.IsNullOrEmpty(control.Name)) // jeżeli nie ma nazwy na pewno nie jest możliwe edytowanie
                {
                    foreach (ICustomizationSettings availableSetting in availableSettings)
                    {
                        // Keys use NameForCustomization rather than Name, and a setting whose
                        // CanEdit rejects the control gets no entry for it. Example: a text box
                        // with Requirement "1" stored keeps that value, while a missing
                        // Availability entry for it is set to the default "1".
                        if (availableSetting.CanEdit(control) && !availableSetting.Settings.ContainsKey(control.NameForCustomization()))
                        {
                            availableSetting.Settings[control.NameForCustomization()] = availableSetting.DefaultValue;
                        }
                    }

                    // Controls that offer a column choice also get per-column entries, keyed by
                    // each column's CustomizationName in the shared column dictionaries. Two such
                    // controls with a column of the same customization name therefore share one
                    // entry.
                    if (control is IColumnChoice)
                    {
                        IColumnChoice columnControl = (IColumnChoice) control;

                        string colName;
                        // Defaults and dictionaries are read once per control rather than once per
                        // column.
                        string newColumnChoiceValue = this.AllowShowColumn.DefaultValue;
                        string newColumnVisibilityValue = this.ColumnVisibility.DefaultValue;
                        string newColumnRequirementValue = this.ColumnRequirement.DefaultValue;

                        Dictionary<string, string> columnChoiceSettings = this.AllowShowColumn.Settings;
                        Dictionary<string, string> columnVisibilitySettings = this.ColumnVisibility.Settings;
                        Dictionary<string, string> columnRequirementSettings = this.ColumnRequirement.Settings;

                        foreach (ColumnViewItem item in columnControl.AvailableColumnNames)
                        {
                            colName = item.CustomizationName;
                            if (!columnChoiceSettings.ContainsKey(colName))
                            {
                                columnChoiceSettings[colName] = newColumnChoiceValue;
                            }
                            if (!columnVisibilitySettings.ContainsKey(colName))
                            {
                                columnVisibilitySettings[colName] = newColumnVisibilityValue;
                            }
                            // Only editable columns get a requirement entry, so read-only columns
                            // have no ColumnRequirement key at all.
                            if (!columnRequirementSettings.ContainsKey(colName))
                            {
                                if (item.Editable)
                                {
                                    columnRequirementSettings[colName] = newColumnRequirementValue;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a copy whose dictionaries are new objects holding the same key/value pairs, so
        /// edits to the clone do not reach this instance; the values are immutable strings, so a
        /// shallow copy is enough. Only the Settings dictionaries are carried over; any other state
        /// on the setting objects, such as ColumnVisibility.Changed, is whatever a freshly
        /// constructed object has.
        /// </summary>
        public AdditionalSettings Clone()
        {
            var clone = new AdditionalSettings();
            clone.Visibility.Settings = CopySettings(this.Visibility.Settings);
            clone.ToolTip.Settings = CopySettings(this.ToolTip.Settings);
            clone.Availability.Settings = CopySettings(this.Availability.Settings);
            clone.Requirement.Settings = CopySettings(this.Requirement.Settings);
            clone.ColumnChoice.Settings = CopySettings(this.ColumnChoice.Settings);
            clone.AllowShowColumn.Settings = CopySettings(this.AllowShowColumn.Settings);
            clone.ColumnVisibility.Settings = CopySettings(this.ColumnVisibility.Settings);
            clone.ColumnRequirement.Settings = CopySettings(this.ColumnRequirement.Settings);
            clone.RibbonItemAvailability.Settings = CopySettings(this.RibbonItemAvailability.Settings);
            clone.RibbonItemVisibility.Settings = CopySettings(this.RibbonItemVisibility.Settings);
            clone.Tabulator.Settings = CopySettings(this.Tabulator.Settings);
            clone.ListCustomization.Settings = CopySettings(this.ListCustomization.Settings);
            clone.ListCustomizationAvailability.Settings = CopySettings(this.ListCustomizationAvailability.Settings);

            return clone;
        }

        /// <summary>
        /// Copies entry by entry into a new dictionary that uses the default string comparer; a
        /// null argument throws when it is enumerated.
        /// </summary>
        private Dictionary<string, string> CopySettings(Dictionary<string, string> toCopy)
        {
            var copy = new Dictionary<string, string>();
            foreach (var item in toCopy)
            {
                copy[item.Key] = item.Value;
            }

            return copy;
        }

        /// <summary>
        /// Called only from the constructor, and the only place the private setters are used.
        /// </summary>
        private void InitSettings()
        {
            Visibility = new VisibilitySettings();
            ToolTip = new ToolTipSettings();
            Availability = new AvailabilitySettings();
            Requirement = new RequirementSettings();
            ColumnChoice = new ColumnChoiceSettings();
            AllowShowColumn = new AllowShowColumnSettings();
            ColumnVisibility = new ColumnVisibilitySetting();
            ColumnRequirement = new ColumnRequirementSetting();
            RibbonItemAvailability = new RibbonItemAvailabilitySetting();
            RibbonItemVisibility = new RibbonItemVisibilitySetting();
            Tabulator = new TabulatorSettings();
            ListCustomization = new ListCustomizationSettings();
            ListCustomizationAvailability = new ListCustomizationAvailabilitySettings();
        }

        /// <summary>
        /// Returns a new array on each call, always in this order. The order sets the sequence in
        /// which Apply handles the remaining settings, and if two objects reported the same
        /// SettingId, the id map would keep the later one.
        /// </summary>
        public ICustomizationSettings[] AvailableSettings
        {
            get 
            { 
                return new ICustomizationSettings[]
                {
                    Visibility,
                    ToolTip,
                    Availability,
                    Requirement,
                    ColumnChoice,
                    AllowShowColumn,
                    ColumnVisibility,
                    ColumnRequirement,
                    RibbonItemAvailability,
                    RibbonItemVisibility,
                    Tabulator,
                    ListCustomization,
                    ListCustomizationAvailability
                }; 
            }
        }

        /// <summary>
        /// ListCustomizationAvailability and then ListCustomization run first, and only when the
        /// view is an ICustomizableView. The loop skips both so they are not applied a second time.
        /// </summary>
        public void Apply(ICustomizableCommonView view)
        {
            var customView = view as ICustomizableView;
            if (customView != null)
            {               
                ListCustomizationAvailability.Apply(customView);
                ListCustomization.Apply(customView);                                                       
            }
            
            foreach (var customizationSetting in AvailableSettings)
            {
                if (customizationSetting == ListCustomization || customizationSetting == ListCustomizationAvailability)
                {
                    continue;
                }
                
                // A setting is used through IApplicable only when the view is an
                // ICustomizableView. Otherwise, including an IApplicable setting on a plain common
                // view, the code falls back to IApplicableCommonView, and a setting with neither
                // interface is skipped.
                var implementingCustomizableView = customizationSetting as IApplicable;
                if (implementingCustomizableView != null && customView != null)
                {
                    implementingCustomizableView.Apply(customView);
                }
                else
                {
                    var implementingCommonView = customizationSetting as IApplicableCommonView;
                    if (implementingCommonView != null)
                    {
                        implementingCommonView.Apply(view);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for an id that no setting reports. The map is built from AvailableSettings
        /// on the first call, and later calls reuse it.
        /// </summary>
        public ICustomizationSettings GetCustomizationSettingByCustomSettingId(CustomSettingId settingId)
        {
            if (customSettingIdToSettings == null)
            {
                customSettingIdToSettings = new Dictionary<CustomSettingId, ICustomizationSettings>();
                foreach (var settings in AvailableSettings)
                {
                    customSettingIdToSettings[settings.SettingId] = settings;
                }
            }

            return customSettingIdToSettings.ContainsKey(settingId) ? customSettingIdToSettings[settingId] : null;
        }

        /// <summary>
        /// Reads and writes ColumnVisibility.Changed directly, so this property and the setting
        /// object share one flag.
        /// </summary>
        public bool ColumnVisibilityChanged
        {
            get
            {
                return ColumnVisibility.Changed;
            }
            set
            {
                ColumnVisibility.Changed = value;
            }
        }
    }
}
