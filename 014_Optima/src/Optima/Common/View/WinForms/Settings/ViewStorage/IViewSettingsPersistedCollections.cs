/*
 * View settings that also expose persisted string maps for operator and control values, and a
 * string-keyed map of ControlSettings.
 */
using System.Collections.Generic;
using Optima.Common.View.WinForms.Settings.View;

namespace Optima.Common.View.WinForms.Settings.ViewStorage
{
    public interface IViewSettingsPersistedCollections : IViewSettings
    {
        IDictionary<string, string> PersistedOperator { get; }
        IDictionary<string, string> PersistedControl { get; }
        IDictionary<string, ControlSettings> PersistedControlSettings { get; }
    }
}
