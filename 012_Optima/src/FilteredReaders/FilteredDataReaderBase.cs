/*
 * Lets list readers add extra filter conditions on top of the filter their base already builds.
 * The constructor prepares a KasaBankService and an empty extra filter. A subclass constructor
 * then passes two fragments to ApplyAdditionalFilters, and the Filter override appends the stored
 * result to base.Filter each time it is read.
 */
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.Enums;
using Optima.Common.Logic;
using Optima.Common.Logic.DataReaders;
using Optima.Common.Logic.Services;
using Optima.Common.DataAccess.KasaBank;

namespace FilteredReaders
{
    internal class FilteredDataReaderBase : AdaptingDataReaderBase
    {
        /// <summary>
        /// Holds the extra condition text between ApplyAdditionalFilters and Filter. It stays empty
        /// until a subclass applies fragments, and while empty Filter returns base.Filter
        /// unchanged.
        /// </summary>
        protected string additionalfilter;
        protected KasaBankService kasaBankService;

        public FilteredDataReaderBase(OptimaContext context, ProcedureId procedureId) : base(context, procedureId)
        {
            additionalfilter = string.Empty;
            // This is set in the base constructor, before any subclass constructor body runs, so
            // subclasses can already call it there to build their fragments.
            kasaBankService = new KasaBankService(context);
        }
        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            return default;
        }
        /// <summary>
        /// Skips null or empty fragments, joins the rest with AND and replaces any earlier value.
        /// For example, ("X", "") gives "X", ("X", "Y") gives "X AND Y", and two empty fragments
        /// give an empty string.
        /// </summary>
        protected void ApplyAdditionalFilters(string bzdAdditionalFilter, string braAdditionalFilter)
        {
            var filters = new List<string>();
            if (!string.IsNullOrEmpty(bzdAdditionalFilter))
            {
                filters.Add(bzdAdditionalFilter);
            }
            if (!string.IsNullOrEmpty(braAdditionalFilter))
            {
                filters.Add(braAdditionalFilter);
            }
            additionalfilter = string.Join(" AND ", filters);
        }
        protected override string Filter
        {
            get
            {
                // With base.Filter "A" and extra "X AND Y", the result is "A AND X AND Y".
                // Fragments are joined as given, with no parentheses added.
                if (!string.IsNullOrEmpty(additionalfilter))
                {
                    if (!string.IsNullOrEmpty(base.Filter))
                    {
                        return base.Filter + " AND " + additionalfilter;
                    }
                    return additionalfilter;
                }
                return base.Filter;
            }
        }
    }
}
