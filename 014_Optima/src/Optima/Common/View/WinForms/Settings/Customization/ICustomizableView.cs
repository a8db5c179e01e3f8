/*
 * Contract a view offers to the customization mechanism. Settings arrive as lists of control names
 * for availability, visibility, requirement, column choice, tabulator and list-customization
 * locking. Tooltips arrive as a name-to-text map, and column rules arrive as
 * SettingColumnCollection. Before and After hook pairs bracket both customization itself and the
 * application of its settings, and AfterCustomization is told whether applying was called. The
 * view also reports the controls to exclude, the controls hidden by customization, and an
 * InheritanceMode for each control.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.SettingItems;

namespace Optima.Common.View.WinForms.Settings.Customization
{
    public interface ICustomizableView : ICustomizableCommonView, IProceduralView
    {
        Dictionary<Control, InheritanceMode> ControlModeTypes { get;}

        bool EnableUserCustomizationByDefault { get; set; }

        bool Customizable { get; set; }

        Size RealSize { get; }

        void BeforeCustomization();

        void AfterCustomization(bool settingsApplyCalled);

        void BeforeCustomizationApply();

        void AfterCustomizationApply();

        List<Control> ControlsExcludedFromCustomization();

        Control AsControl { get; }

        /// <summary>
        /// CanCustomizeNow is a read-only check at call time, separate from the settable
        /// Customizable flag.
        /// </summary>
        bool CanCustomizeNow { get; }

        bool PanelShiftingEnabled { get; set; }

        void ApplyAvailabilitySettings(List<string> readOnlyControls);

        void ApplyVisibilitySettings(List<string> hiddenControls);

        void ApplyRequirementSettings(List<string> requiredControls);

        void ApplyColumnChoiceSettings(List<string> lockedColumnChoiceControls);

        void ApplyToolTipSettings(Dictionary<string, string> toolTipControls);

        void ApplyAllowShowColumnSettings(SettingColumnCollection collection);

        /// <summary>
        /// The changed flag travels with the collection. CustomSettingId also has a separate
        /// ColumnVisibilityChanged kind.
        /// </summary>
        void ApplyColumnVisibilitySettings(SettingColumnCollection collection, bool changed);

        void ApplyColumnRequirementSetting(SettingColumnCollection collection);

        List<Control> HiddenByCustomization { get; }

        string FocusedControlForCustomization { get; }

        void ApplyTabulatorSettings(List<string> lockedTab);

        void ApplyListCustomizationSettings(ListCustomizationInfo listCustomizationInfo);
        void ApplyListCustomizationAvailabilitySettings(List<string> lockedListCustomizationControls);

        Control MainNavigationControl { get;}

        /// <summary>
        /// Receives a cloned control so the view can act on the copy.
        /// </summary>
        void AfterClone(Control clone);
    }
}
