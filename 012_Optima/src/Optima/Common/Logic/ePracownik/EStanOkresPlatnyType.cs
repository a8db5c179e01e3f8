namespace Optima.Common.Logic.ePracownik
{
    /// <summary>
    /// State of the ePracownik service's paid period (the service's /dane/stanOkresPlatny, read into
    /// EPracownikDane.StanOkresPlatny). Written from its caller: 0 is "nothing recorded yet" (the data's default);
    /// the service's numbers for the other states stand nowhere, so they follow in the order the caller names them.
    /// </summary>
    public enum EStanOkresPlatnyType
    {
        None = 0,
        _30DniPlatny = 1,
        _30DniDemoWykorzystany = 2
    }
}
