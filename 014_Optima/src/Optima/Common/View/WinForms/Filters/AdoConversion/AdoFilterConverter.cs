/*
 * Converts a DevExpress filter, given as text or as a CriteriaOperator, into a filter string. Text
 * is parsed with CriteriaOperator.Parse, a DnfConverter visitor is run over the operator, and
 * SqlServerCriteriaToString renders the result. Null or empty input returns an empty string.
 */
using BasicStyleCriteria;
using Criteria.Normalization;

using DevExpress.Data.Filtering;

namespace Optima.Common.View.WinForms.Filters.AdoConversion;

public class AdoFilterConverter
{
    public string ConvertToAdoFilter(string filter)
    {
        if (string.IsNullOrEmpty(filter))
            return string.Empty;
        else
        {
            var expression = ParseFilter(filter);
            return ConvertToAdoFilter(expression);
        }
    }

    public string ConvertToAdoFilter(CriteriaOperator filter)
    {
        if (filter == null)
            return string.Empty;
        else
        {
            // The value returned by Accept is discarded, and the same filter instance is rendered
            // next.
            filter.Accept(new DnfConverter());
            return ConvertCriteria(filter);
        }
    }

    private string ConvertCriteria(CriteriaOperator criteria)
    {
        var converter = new SqlServerCriteriaToString();
        return converter.ProcessOperand(criteria).Result;
    }

    private CriteriaOperator ParseFilter(string filter)
    {
        return DevExpress.Data.Filtering.CriteriaOperator.Parse(filter);
    }
}
