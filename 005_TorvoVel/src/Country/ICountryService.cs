/*
 * Looks up a country by code and checks ISO codes for Poland and for EU membership.
 */
namespace TorvoVel.Country
{
    public interface ICountryService
    {
        ICountry GetCountry(string code);
        bool IsPL(string countryISO);
        bool IsUE(string countryISO);
    }
}
