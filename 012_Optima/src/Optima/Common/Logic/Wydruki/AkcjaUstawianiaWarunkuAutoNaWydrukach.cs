namespace Optima.Common.Logic.Wydruki
{
    public enum AkcjaUstawianiaWarunkuAutoNaWydrukach
    {
        Zablokuj,
        Odblokuj,
        Ustaw
    }
}
