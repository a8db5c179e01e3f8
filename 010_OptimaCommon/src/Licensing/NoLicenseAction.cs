namespace Optima.Common.Licensing
{
    /// <summary>
    /// None is 0, so a missing licence is ignored unless ThrowError is asked for.
    /// </summary>
    public enum NoLicenseAction
    {
        None = 0,
        ThrowError = 1,
        /// <summary>The view is locked (read only) instead of refused.</summary>
        Lock = 2,
        // Names callers use for the actions above.
        Nothing = None,
        ReturnValueOnNoLicense = None,
        ThrowException = ThrowError,
        ThrowExceptionOnNoLicense = ThrowError
    }
}
