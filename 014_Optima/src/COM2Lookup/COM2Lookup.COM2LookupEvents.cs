// COM2LookupEvents: declared nowhere in the first commit; COM2LookupClass names it as its COM source (event) interface.
// The class raises no events, so the interface declares none (as 012's DeklaracjaWebEvents).
using System.Runtime.InteropServices;

namespace COM2Lookup
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface COM2LookupEvents
    {
    }
}
