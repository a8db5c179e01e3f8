namespace Optima.Common.Licensing
{
    /// <summary>
    /// None is 0, so the default does nothing when permission is missing.
    /// </summary>
    public enum NoPermissionAction
    {
        None = 0,
        ShowMessage = 1,
        ThrowError = 2
    }
}
