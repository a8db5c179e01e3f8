/*
 * Finds the key of the first record that matches typed text by trying the lookup's search fields
 * in turn. Each field is tried only if the data provider lists it, with names compared
 * case-insensitively. Prefix matches are tried on SearchField, SearchField2 and SearchField3. If
 * none of them finds a record, a greater-or-equal condition on SearchField is tried last. The
 * result is null when nothing matches.
 */
using System.Linq;
using Optima.Common.DataAccess;

namespace Optima.Common.View.Presenters.Helpers
{
    /// <summary>
    /// Zawiera logikę wyszukiwania pozycji w słowniku na podstawie przekazanych informacji o pisanym tekście
    /// </summary>
    public class ProviderListSearchInfoHelper
    {
        private readonly IDataContext context;
        private readonly IListDataProvider dataProvider;

        public ProviderListSearchInfoHelper(IDataContext context, IListDataProvider dataProvider)
        {
            this.context = context;
            this.dataProvider = dataProvider;
        }

        public object FindClosestKey(LookupSearchInfo info)
        {
            object key = null;
            var availableFields = dataProvider.GetAvailableFields();
            if (!string.IsNullOrEmpty(info.SearchField)
                && availableFields.Contains(info.SearchField, System.StringComparer.InvariantCultureIgnoreCase))
            {
                key = dataProvider.GetFirstMatchingKey(context.Where.BeginsWith(info.SearchField, info.SearchValue).ToString(),
                    new[] { info.SearchField });
            }

            // Each later attempt runs only while no key has been found, so the first field that
            // matches wins.
            if (key == null && !string.IsNullOrEmpty(info.SearchField2)
                && availableFields.Contains(info.SearchField2, System.StringComparer.InvariantCultureIgnoreCase))
            {
                key = dataProvider.GetFirstMatchingKey(context.Where.BeginsWith(info.SearchField2, info.SearchValue).ToString(),
                    new[] { info.SearchField2 });
            }

            // Unlike the first two attempts, SearchField3 has no empty-name check, so only the
            // provider's field list decides whether it is tried.
            if (key == null && availableFields.Contains(info.SearchField3, System.StringComparer.InvariantCultureIgnoreCase))
            {
                key = dataProvider.GetFirstMatchingKey(context.Where.BeginsWith(info.SearchField3, info.SearchValue).ToString(),
                    new[] { info.SearchField3 });
            }

            if (key == null && availableFields.Contains(info.SearchField, System.StringComparer.InvariantCultureIgnoreCase))
            {
                // Fallback: returns the first key the provider finds for SearchField >= the value.
                // The value is turned into a literal by FieldValueConverter, not wrapped in a
                // BeginsWith condition.
                key = dataProvider.GetFirstMatchingKey(info.SearchField + " >= " +
                                                       context.FieldValueConverter.ConvertValue(info.SearchValue, false), new[] { info.SearchField });
            }

            return key;
        }
    }
}
