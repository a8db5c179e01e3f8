namespace IBARDConnector
{
    /// <summary>
    /// The backup service's names for the codes its REST envelope carries (see APIResponseCodes).
    /// </summary>
    internal enum BackupMessageCode
    {
        SrERR_PARAM = APIResponseCodes.OperationNotPermitted,
        SrERR_PERMISSION = APIResponseCodes.FileAccesDenied,
        SrERR_STORAGE = APIResponseCodes.FileNotFound,
        SrNULL = APIResponseCodes.NoService,
        SrEMPTY = APIResponseCodes.ServiceSuspended
    }
}
