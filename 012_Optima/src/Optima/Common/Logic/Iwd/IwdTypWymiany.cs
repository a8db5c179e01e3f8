namespace Optima.Common.Logic.Iwd
{
    /// <summary>
    /// Zero, Brak, means no exchange type.
    /// </summary>
    public enum IwdTypWymiany
    {
        Brak = 0,
        ZBiuremRachunkowym = 1,
        ZCentralaRachunkowym = 2,
        ZKlientem = 3,
        ZOddzialem = 4,
        // Reserved range -1001, -1002: names 014 IWD/IWDUIHelper only compares with the stored UWDKonfig value (or writes
        // inside the branches those comparisons open) and whose stored codes no code in the repository shows. No record
        // carries these values, so those branches never run and nothing writes them.
        IWD_Single = -1001,
        IWD_Settings = -1002,
    }
}
