/*
 * Adjusts expressions for attribute grid columns, working either on whole sets of shown and hidden
 * columns or on one field at a time.
 */
using System.Collections.Generic;

namespace Optima.Common.DataAccess.Slowniki.Infrastructure
{
    public interface IDataProviderExpressionManager
    {
        /// <summary>
        /// Both dictionaries map a field name to its AttributeGridColumnInfo. One holds shown
        /// fields and the other holds hidden fields.
        /// </summary>
        void ManageAttributes(Dictionary<string, AttributeGridColumnInfo> shownAttributeFieldNames, Dictionary<string, AttributeGridColumnInfo> hiddenAttributeFieldNames);

        void ChangeExpression(string fieldName, AttributeGridColumnInfo columnInfo, bool changeFieldNameSortGroup);
    }
}
