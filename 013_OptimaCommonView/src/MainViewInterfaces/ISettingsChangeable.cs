/*
 * Exposes only a SettingsChanged event, for subscribers to observe settings changes.
 */
using System;

namespace Optima.Common.View.MainViewInterfaces
{
    public interface ISettingsChangeable
    {
        event EventHandler SettingsChanged;
    }
}
