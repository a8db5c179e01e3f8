/*
 * View whose settings are saved and loaded, either through an explicit IViewSettings or through
 * its own suitable settings. It may persist automatically for itself and for its children. It
 * lists the controls that persist default settings and those that apply global settings.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.ViewStorage;

namespace Optima.Common.View.WinForms.Settings.View
{
    public interface IPersistableView : IIdentifiedView
    {
        void SaveViewSettings(IViewSettings viewSettings);
        void LoadViewSettings(IViewSettings viewSettings);
        void SaveSuitableViewSettings();
        void LoadSuitableViewSettings();

        bool AutoPersistSettings { get; set; }
        bool AutoPersistSettingsForChildren { get; set; }
        Control AsControl { get; }
        IViewSettings ViewSettings { get; }
        ICollection<IPersistDefaultSettings> PersistedControls { get; }
        ICollection<IApplyGlobalSettings> GlobalPersistedControls { get; }
    }
}
