/*
 * Holds a list of field names and prints them as a single comma-separated string.
 */
using System.Collections.Generic;

namespace Optima.Common.View.Presenters.Filters
{
    /// <summary>
    /// Kolekcja nazw pol
    /// </summary>
    public class FilteredFieldsCollection : List<string>
    {
        public override string ToString()
        {
            return string.Join(", ", ToArray());
        }
    }
}
