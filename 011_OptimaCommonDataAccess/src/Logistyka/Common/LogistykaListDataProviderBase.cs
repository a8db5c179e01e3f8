/*
 * Provides two base classes for logistics list providers. LogistykaListDataProviderBase adds
 * FilterContains, which lets subclasses decide from the current filters whether a join is needed.
 * The abstract attributes variant points attribute expressions at CDN.DokAtrybuty. For the
 * AtrybutWartosc field it supplies MIN, MAX, SUM and COUNT summaries tagged with group 1, and it
 * narrows that group's filter to DeA_Format = 2.
 */
using System;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka.Common
{
    public class LogistykaListDataProviderBase : ListDataProviderBase
    {
        public LogistykaListDataProviderBase(IDataContext dataContext) : base(dataContext)
        {
            
        }
        
        public LogistykaListDataProviderBase(IDataContext dataContext, bool useConfigDatabase) : base(dataContext, useConfigDatabase)
        {
        } 

        protected override string From
        {
            // Has no table of its own; subclasses override From with their source.
            get { return null; }
        }

        /// <summary>
        /// Searches the mandatory filter, the base dynamicFilter and the optional extra expression
        /// for a text pattern such as a column prefix, ignoring case; a match in any one of them
        /// returns true. For example, pattern "AnkAaA" matches a dynamic filter "c.ankaaa_anknnid =
        /// 5".
        /// </summary>
        protected bool FilterContains(string pattern, string filterExpression = "")
        {
            return MandatoryFilter.Contains(pattern, StringComparison.InvariantCultureIgnoreCase) ||
                   dynamicFilter.Contains(pattern, StringComparison.InvariantCultureIgnoreCase) ||
                   filterExpression.Contains(pattern, StringComparison.InvariantCultureIgnoreCase);
        }
    }


    public abstract class Logistyka_ListDataProviderBaseWithAttributesExpressions : ListDataProviderBaseWithAttributesExpressions
    {
        protected Logistyka_ListDataProviderBaseWithAttributesExpressions(IDataContext dataContext) : base(dataContext)
        {
         
        }

        protected Logistyka_ListDataProviderBaseWithAttributesExpressions(IDataContext dataContext, bool useConfigDatabase) : base(dataContext, useConfigDatabase)
        {
         
        }

        /// <summary>
        /// Returns the same text column for every attributeId, so the id changes neither the field
        /// nor its source.
        /// </summary>
        protected override string CreateAttributeExpressionField(int attributeId)
        {
            return "DAt_WartoscTxt";
        }

        protected override string CreateAttributeExpressionFrom(int attributeId)
        {
            return "CDN.DokAtrybuty";
        }

        /// <summary>
        /// For AtrybutWartosc the minimum is taken over the decimal value column, with DeA_Format
        /// listed among the needed columns; any other field name goes to the base.
        /// </summary>
        public override SummaryExpression GetCustomMinExpression(string fieldName)
        {
            if (fieldName == "AtrybutWartosc")
            {
                return new SummaryExpression(1, "MIN(DaT_WartoscDecimal)", new[] { "DaT_WartoscDecimal", "DeA_Format" });
            }
            return base.GetCustomMinExpression(fieldName);
        }

        public override SummaryExpression GetCustomMaxExpression(string fieldName)
        {
            if (fieldName == "AtrybutWartosc")
            {
                return new SummaryExpression(1, "MAX(DaT_WartoscDecimal)", new[] { "DaT_WartoscDecimal", "DeA_Format" });
            }
            return base.GetCustomMaxExpression(fieldName);
        }

        public override SummaryExpression GetCustomSumExpression(string fieldName)
        {
            if (fieldName == "AtrybutWartosc")
            {
                return new SummaryExpression(1, "SUM(DaT_WartoscDecimal)", new[] { "DaT_WartoscDecimal", "DeA_Format" });
            }
            return base.GetCustomSumExpression(fieldName);
        }

        /// <summary>
        /// Counts all rows under the same group number as SUM, so an average can be SUM divided by
        /// this count over the same filtered rows.
        /// </summary>
        public override SummaryExpression GetCustomCountForAvgExpression(string fieldName)
        {
            if (fieldName == "AtrybutWartosc")
            {
                return new SummaryExpression(1, "COUNT(*)", new[] { "DeA_Format" });
            }
            return base.GetCustomCountForAvgExpression(fieldName);
        }

        protected override string AppendSummaryFromGroupFilter(int fromGroup, string filterExpression)
        {
            // Group 1 is the number the AtrybutWartosc summaries pass. For group 1, AND DeA_Format
            // = 2 is appended to the base filter; other groups keep the base filter unchanged.
            var baseFilter = base.AppendSummaryFromGroupFilter(fromGroup, filterExpression);
            if (fromGroup == 1)
            {
                return DataContext.Where.Condition(baseFilter).And.Equals("DeA_Format", 2).ToString();
            }
            return baseFilter;
        }        
    }
}
