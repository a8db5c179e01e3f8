/*
 * COM-visible contract with one dispatch method that runs a named lookup from three string
 * parameters and a result-field string, returning a string.
 */
using System.Runtime.InteropServices;

namespace COM2Lookup
{

    [ComVisible(true)]
    [Guid("98D60DC7-1D2A-477e-82EF-8C32C1B3DD4A")]
    public interface COM2LookupInterface
    {
        /// <summary>
        /// Late-bound COM callers bind to dispatch ID 1, so changing it breaks them.
        /// </summary>
        [DispId(1)]
        string ExecuteLookup(string ALookupName, string AParam1, string AParam2, string AParam3, string AResultFieldsName);
    }
}
