namespace Optima.Common.Licensing
{
    /// <summary>
    /// Full is 0, so an unset value grants full access.
    /// </summary>
    public enum LicenseType
    {
        Full    = 0,
        ReadOnly = 1,
        None    = 2,
        /// <summary>Name callers (013 Presenter) use for None.</summary>
        NoLicense = None
    }
}
