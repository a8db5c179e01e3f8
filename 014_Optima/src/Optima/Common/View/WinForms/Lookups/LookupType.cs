/*
 * Lists the kinds of lookup a WinForms lookup can be set to. None is member zero, so it is the
 * value of an unset field.
 */
namespace Optima.Common.View.WinForms.Lookups
{
    public enum LookupType
    {
        None,
        Atrybut,
        Bank,
        DefinicjaDokumentu,
        Kategoria,
        Konto,
        Kontrahent,
        Magazyn,
        Miasto,
        Operator,
        Pracownik,
        Towar,
        Urzad,
        Wydzial,
        GrupaTowarow,
        GrupaKontrahentow,
        Zasob,
        Wspolnik,
        Centrum
    }
}
