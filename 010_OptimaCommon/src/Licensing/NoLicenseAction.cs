namespace Optima.Common.Licensing
{
    /// <summary>
    /// None is 0, so a missing licence is ignored unless ThrowError is asked for.
    /// </summary>
    public enum NoLicenseAction
    {
        None = 0,
        ThrowError = 1
    }
}
