namespace Optima.Common.Licensing
{
    /// <summary>
    /// None is 0, so the default does nothing when permission is missing.
    /// </summary>
    public enum NoPermissionAction
    {
        None = 0,
        ShowMessage = 1,
        ThrowError = 2,
        /// <summary>The view is locked (read only) instead of refused.</summary>
        Lock = 3,
        /// <summary>The view is closed.</summary>
        CloseView = 4,
        // Names callers use for the actions above.
        NoAction = None,
        ReturnValue = None,
        EventFalseReturn = None,
        Message = ShowMessage,
        ShowNoPermisionMessage = ShowMessage,
        ShowMessageStopAndInfo = ShowMessage,
        InformOnly = ShowMessage,
        ThrowException = ThrowError,
        ThrowOptimaMessageException = ThrowError,
        ExceptionThrow = ThrowError,
        Raise = ThrowError
    }
}
