namespace Optima.Common.Logic.Wydruki
{
    public enum AkcjaUstawianiaWarunkuAutoNaWydrukach
    {
        Zablokuj,
        Odblokuj,
        Ustaw,

        // Names 014's WarunekAutoView uses for the same actions.
        Blokada = Zablokuj,
        Odblokowanie = Odblokuj,
        Ustawienie = Ustaw,
        UstawWlasnyWarunek = Ustaw
    }
}
