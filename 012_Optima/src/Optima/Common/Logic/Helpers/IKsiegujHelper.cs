/*
 * Dual COM interface with one call taking an id, a document type, a parameter name, a waluta
 * string and a bool, and returning an int.
 */
using System;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Helpers
{
    [Guid("08378FE6-4FC2-49A9-AD3E-C15A2E5C7B06")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IKsiegujHelper
    {
        int Ksieguj(int id, int dokTyp, string paramName, string waluta, bool czyPytac);
    }
}
