/*
 * Dual COM interface with a fixed Guid that returns a setting's value by name and resolves an
 * IBard value by name.
 */
using System;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Services
{
    [Guid("7EC7217F-7FED-462B-A248-F7541C06E9BF"), 
     ComVisible(true),
     InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAppSettingsHelper
    {
        string GetValue(string settingsName);
        string ResolveIBardValue(string settingsName);
    }
}
