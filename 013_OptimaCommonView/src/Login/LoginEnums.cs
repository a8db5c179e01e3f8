namespace Optima.Common.View.Login
{
    /// <summary>
    /// What the login screen passes as BazListaDataProvider's second argument: BazNazwa (0) lists every
    /// company database, not narrowed to one operator's bars.
    /// </summary>
    internal enum DataProviderSort
    {
        BazNazwa
    }

    /// <summary>
    /// Lock flags of IOptimaAccess.ApplicationLockApp: the login locks the application again with the
    /// flags OptimaAccess.InitApplication locks it with.
    /// </summary>
    internal enum LockApp
    {
        LockApreCzyscr = 2049
    }
}
