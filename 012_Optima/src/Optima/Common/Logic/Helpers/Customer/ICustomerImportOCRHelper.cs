/*
 * Dual COM interface with two calls on one int id: one returns nothing, the other returns a
 * string.
 */
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Helpers.Customer
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("D73D73E7-CC1F-4779-A6EE-1B4889A50F91")]
    public interface ICustomerImportOCRHelper
    {
        void AutonumberCustomerAcronymIfNeeded(int _kntID);
        string ImportCustomerAccountNumbers(int _kntID);
    }
}
