/*
 * Dual COM interface with a fixed Guid that writes a text message at the Info, Debug or Error
 * level.
 */
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Services
{
    [Guid("7121B5C4-91E8-4D5B-8E2D-56E6B834B3B1"),
     ComVisible(true),
     InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ILog4NetHelper
    {
        void Info(string message);
        void Debug(string message);
        void Error(string message);
    }
}
