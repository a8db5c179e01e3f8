/*
 * Declares a COM-visible interface through which outside clients run a named lookup with three
 * parameters and receive a string.
 */
using System;
using System.Runtime.InteropServices;


namespace Priteno.Common.View.WinForms
{
    [ComVisible(true)]
    [Guid("98D60DC7-1D2A-477e-82EF-8C32C1B3DD4A")]
    public interface COM2LookupInterface
    {
        [DispId(1)]
        string ExecuteLookup(string ALookupName, string AParam1, string AParam2, string AParam3, string AResultFieldsName);
    }
}
