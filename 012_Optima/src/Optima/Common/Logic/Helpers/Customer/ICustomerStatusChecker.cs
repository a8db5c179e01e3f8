/*
 * Two parallel pairs of interfaces, one for VAT status and one for account numbers. In each pair,
 * a loader prepares a local assembly, finds types in it and exposes a late-bound checker. The
 * other interface sends a list of customers and returns a list of package responses. The account
 * number side also takes a check date and has three string events.
 */
using System.Collections.Generic;
using Optima.Common.Logic.Helpers.Customer.AccountNumbers;

namespace Optima.Common.Logic.Helpers.Customer
{
    #region VAT statuses service support

    public interface ICustomerVatStatusCheckerAssemblyLoader
    {
        /// <summary>
        /// Late-bound (dynamic) because the checker type comes from the assembly that is loaded.
        /// </summary>
        dynamic VatStatusCheckerMany { get; }

        /// <summary>
        /// errorMessage is an out parameter, so every implementation assigns it on each return
        /// path, including success.
        /// </summary>
        bool PrepareLocalAssembly(out string errorMessage, bool startUpperCase);

        System.Type FindTypeInVatStatusAssembly(string typeName);
    }

    public interface ICustomerVatStatusFromServiceChecker
    {
        /// <summary>
        /// StartUpperCase matches the bool that PrepareLocalAssembly takes.
        /// </summary>
        bool StartUpperCase { get; set; }

        List<CustomerVatStatusCheckerOnePackageResponse> GetManyStatusesFromService(List<CustomerBasicData> customers);
    }

    #endregion VAT statuses service support


    #region Account numbers service support

    public interface ICustomersAccountNumbersCheckerAssemblyLoader
    {
        /// <summary>
        /// Members of a dynamic value bind at run time, so a wrong member name fails only when it
        /// is called.
        /// </summary>
        dynamic Checker { get; }

        bool PrepareLocalAssembly(out string errorMessage, bool startUpperCase);

        System.Type FindTypeInAssembly(string typeName);
    }

    public interface ICustomersAccountNumbersFromServiceChecker
    {
        bool StartUpperCase { get; set; }

        List<CustomersAccountNumbersCheckerOnePackageResponse> GetManyStatusesFromService(List<CustomerWithAccountNumbersData> customersWithAccountNumbers, System.DateTime checkOnDate);

        /// <summary>
        /// All three events hand subscribers a single string.
        /// </summary>
        event System.Action<string> OnBeforeSendPackageRequest;
        
        event System.Action<string> OnAfterReceivedPackageResponseSucceeded;
        
        event System.Action<string> OnAfterReceivedPackageResponseFailed;
    }

    #endregion
}
