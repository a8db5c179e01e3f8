namespace Optima.Common.Logic.Iwd
{
    public enum IwdApplicationID
    {
        Brak = 0,
        XTMBR = 1,
        OptimaOptima = 2
    }
}
