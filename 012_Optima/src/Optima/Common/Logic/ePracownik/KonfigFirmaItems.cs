/*
 * Each member carries an explicit integer, so casting a member to int yields its fixed key number.
 */
namespace Optima.Common.Logic.ePracownik
{
    /// <summary>
    /// Klucze konfiguracji firmy dotyczące ePracownika.
    /// </summary>
    public enum KonfigFirmaItems
    {
        /// <summary>
        /// Values are set one by one and are not contiguous; changing a value makes the member
        /// refer to a different key.
        /// </summary>
        OperatorDlaZapisowZEpracownika = 2185,
        ePracownikModelUslugowy = 2224,
        ePracownikModelUslugowyHash = 2225,
        ePracownikModelUslugowyKadroweZakresSync = 2227,
        ePracownikModelUslugowyBinarneZakresSync = 2228,
        ePracownikModelUslugowyKadroweWykonanoSync = 2229,
        ePracownikModelUslugowyBinarneWykonanoSync = 2230,
        ePracownikModelUslugowyOpeHaslo = 2231,
    }
}
