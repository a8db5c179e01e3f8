using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Services.DeklaracjeWeb
{
    /// <summary>
    /// COM source (event) interface of DeklaracjaWeb; the class raises no events, so it declares none.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DeklaracjaWebEvents
    {
    }

    /// <summary>
    /// COM source (event) interface of DeklaracjaWebActionObject; the class raises no events, so it declares none.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DeklaracjaWebActionObjectEvents
    {
    }
}
