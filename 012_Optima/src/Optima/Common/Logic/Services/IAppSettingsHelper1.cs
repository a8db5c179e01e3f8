/*
 * Extends IAppSettingsHelper under its own Guid and adds DateTimeNow; both are dual COM
 * interfaces.
 */
using System;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Services
{
    [Guid("2669FD52-464F-4AB3-AB62-D93DEC36F316"),
     ComVisible(true),
     InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAppSettingsHelper1 : IAppSettingsHelper   
    {
        DateTime DateTimeNow();
    }
}
