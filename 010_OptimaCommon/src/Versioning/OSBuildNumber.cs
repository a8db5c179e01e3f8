namespace Optima.Common.Versioning
{
    /// <summary>
    /// The members are build numbers themselves, not ordinal positions.
    /// </summary>
    public enum OSBuildNumber
    {
        None = 0,
        // w2K SP4
        Win2000SP4      = 2195,
        // WinXP SP2
        WinXPSP2        = 2600,
        // Win2003 SP1
        Win2003SP1      = 3790
    }
}
