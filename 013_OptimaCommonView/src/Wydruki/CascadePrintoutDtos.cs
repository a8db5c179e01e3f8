// Optima.Printing.Cascade: the transfer objects of a combined (cascade) printout's definition, as the Optima.Printing
// library (not in this repository) names them. Written from their only callers, CombinedPrintoutRecord and
// CombinedPrintoutRecordSet (one sub-printout; one record set of sub-printouts over one data query).
using System.Collections.Generic;
using Optima.Printing.Parameters;

namespace Optima.Printing.Cascade
{
    /// <summary>Podwydruk wydruku złożonego: nazwa, warunek wydruku i definicja, którą się drukuje.</summary>
    public class CascadeSubPrintoutDto
    {
        public CascadeSubPrintoutDto(string displayName, string printCondition, PrintoutDefinitionInfo definitionInfo)
        {
            DisplayName = displayName;
            PrintCondition = printCondition;
            DefinitionInfo = definitionInfo;
        }

        public string DisplayName { get; }

        public string PrintCondition { get; }

        public PrintoutDefinitionInfo DefinitionInfo { get; }
    }

    /// <summary>Zestaw podwydruków wydruku złożonego nad jednym zapytaniem o dane.</summary>
    public class CascadePrintoutRecordsetDto
    {
        public CascadePrintoutRecordsetDto(string displayName, string dataQuery, bool ignoreFilter, bool ignoreSorting,
            ICollection<CascadeSubPrintoutDto> printouts)
        {
            DisplayName = displayName;
            DataQuery = dataQuery;
            IgnoreFilter = ignoreFilter;
            IgnoreSorting = ignoreSorting;
            Printouts = printouts;
        }

        public string DisplayName { get; }

        public string DataQuery { get; }

        public bool IgnoreFilter { get; }

        public bool IgnoreSorting { get; }

        public ICollection<CascadeSubPrintoutDto> Printouts { get; }
    }
}
