namespace Optima.Common.Logic.Iwd
{
    public enum IwdApplicationID
    {
        Brak = 0,
        XTMBR = 1,
        OptimaOptima = 2,
        // Reserved range -1001, -1002: names 014 IWD/IWDUIHelper only compares with the stored UWDKonfig value (or writes
        // inside the branches those comparisons open) and whose stored codes no code in the repository shows. No record
        // carries these values, so those branches never run and nothing writes them.
        Klient = -1001,
        Ksiegowosc = -1002,
    }
}
