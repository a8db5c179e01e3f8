/*
 * Result codes for VAT, VIES and account number checks; several lists start at None -1, so No is
 * 0.
 */
namespace Optima.Common.Logic.Helpers.Customer
{
    #region VAT status support

    public enum CheckType
    {
        VAT,
        VIES
    }

    /// <summary>
    /// Values run None -1, No 0, Yes 1, Free 2, EmptyNIP 3 and EmptyNIPs 4, then jump to NIPError
    /// 9, so 5 to 8 are unused; IncorrectDate is 11 and DVCCommunicationError is 21.
    /// </summary>
    public enum ActiveVATPayerCheckResult
    {
        /// <summary>
        /// The enum's default is 0, which is No, not None.
        /// </summary>
        None = -1,
        No,
        Yes,
        Free,
        EmptyNIP,
        EmptyNIPs,
        NIPError = 9,
        NIPsErrors = 10,
        IncorrectDate,
        ServiceReturnedNoData,
        OtherWebServiceError,
        NoInternetConnection,
        CannotConnectWebservice,
        NoGuarranty,
        ReadOnlyMode,
        DllNotLoadedError,
        TypeNotFoundError,
        RDPConnectionFail,
        DVCCommunicationError
    }

    /// <summary>
    /// Here NIPError is 5 and NoInternetConnection is 7, against 9 and 14 in the list above, so
    /// shared names must be mapped by name, not cast by number.
    /// </summary>
    public enum CustomerWebserviceNipOperationResult
    {
        None = -1,
        No,
        Yes,
        EmptyAccountNumber,
        EmptyNIP,
        EmptyNIPs,
        NIPError = 5,
        NIPsErrors = 6,
        NoInternetConnection,
        CannotConnectWebservice,
        NoGuarranty,
        ReadOnlyMode,
        DllNotLoadedError,
        OtherWebServiceError,
        RDPConnectionFail,
        DVCCommunicationError,
        // Reserved range (README): 012 BnkServicesCommonTools only compares with it; nothing returns it, no code is shown.
        AssumedCorrect = -1001
    }

    public enum ActiveVIESPayer
    {
        No,
        Yes
    }

    public enum CustomerVerificationType
    {
        VAT,
        VIES
    }

    #endregion

    #region Account numbers service support

    public enum AccountNumberCheckResultSource
    {
        None,
        Database,
        Webservice
    }

    /// <summary>
    /// Here NoInternetConnection is 4, a third number for the same name.
    /// </summary>
    public enum CustomerAccountNumberCheckResult
    {
        None = -1,
        No,
        Yes,
        EmptyNIP,
        NIPError,
        NoInternetConnection,
        CannotConnectWebservice,
        NoGuarranty,
        ReadOnlyMode,
        DllNotLoadedError,
        OtherWebServiceError,
        RDPConnectionFail,
        DVCCommunicationError,
        ServiceReturnedNoData
    }

    #endregion
}
