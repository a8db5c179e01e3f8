/*
 * Loads the country constants once in the constructor and precomputes three arrays of their Skrot
 * codes: all of them, all sorted by Rodzaj then Skrot, and only those with Rodzaj equal to 1.
 */
using System.Linq;

namespace Optima.Common.View.Common
{
    public class CountryList
    {
        private readonly string[] shortcuts;
        private readonly string[] shortcutsSort;
        private readonly string[] uEShortcuts;
        private readonly IOpConstKraj[] countries; 
        public CountryList()
        {
            var countryConsts = new OpConstKraje();
            countries = countryConsts.itemsDictionary.Values.ToArray();

            shortcuts = Countries.Select(c => c.Skrot).ToArray();
            // Example: every entry with Rodzaj 0 comes before those with Rodzaj 1, and within each
            // Rodzaj the codes are in ascending order.
            shortcutsSort = Countries.OrderBy(c => c.Rodzaj).ThenBy(c => c.Skrot).Select(c => c.Skrot).ToArray();
            uEShortcuts = Countries.Where(kvp => kvp.Rodzaj == 1).Select(c=>c.Skrot).ToArray();
        }

        public string[] Shortcuts
        {
            get { return shortcuts; }
        }

        public string[] ShortcutsSort
        {
            get { return shortcutsSort; }
        }

        public string[] ShortcutsUE
        {
            get { return uEShortcuts; }
        }
                
        public IOpConstKraj[] Countries
        {
            get { return countries; }
        }

        public IOpConstKraj[] CountriesUE
        {
            // Unlike ShortcutsUE, this array is rebuilt by filtering on every read.
            get { return Countries.Where(kvp => kvp.Rodzaj == 1).ToArray(); }
        }
                
    }
}
