/*
 * Adds a date source to the COM settings helper under its own ProgId and GUID, keeping the
 * inherited settings members.
 */
using System;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Services
{
    [ComVisible(true)]
    [ProgId("CDN.AppSettingsHelper.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F08C4F26-FB91-4E2C-B2A5-9B71C9DBC8AA")]
    [ComDefaultInterface(typeof(IAppSettingsHelper1))]
    public class AppSettingsHelper1 : AppSettingsHelper, IAppSettingsHelper1, IAppSettingsHelper
    {
        public DateTime DateTimeNow()
        {
            var context = OptimaContext.Instance;
            // Falls back to the system clock when there is no context instance or it has no
            // OptimaAccess.
            if (context?.OptimaAccess == null)
            {
                return DateTime.Now;
            }
            return context.OptimaAccess.GlobalVariables.Today;
        }
    }
}
