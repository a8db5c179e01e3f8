/*
 * Adds one settable Type slot, DataProviderType, to the option data that LookupOption keeps. Each
 * constructor hands its arguments unchanged to the matching LookupOption constructor and does no
 * work of its own. DataProviderType therefore stays null until a caller assigns it.
 */
namespace Optima.Common.View.Lookups
{
    using System;
    using DataAccess;

    /// <summary>
    /// Klasa opcji 
    /// </summary>
    public class AutoInitLookupOption : LookupOption
    {
        /// <summary>
        /// Holds only what a caller stores through DataProviderType; nothing in this class reads it
        /// or builds an instance from it.
        /// </summary>
        private Type dataProviderType;

        public AutoInitLookupOption() { }

        public AutoInitLookupOption(String name, String caption, String collectionClass,
            String keyField, String displayField, ViewId listViewId, ProcedureId procedureId)
            : base(name, caption, collectionClass, keyField, displayField, listViewId, procedureId) { }

        public AutoInitLookupOption(String name, String caption, String collectionClass,
            String keyField, String displayField, String displayProperty,
            ViewId listViewId, ProcedureId procedureId, IListDataProvider dataProvider)
            : base(name, caption, collectionClass, keyField, displayField, displayProperty, 
            listViewId,procedureId, dataProvider) { }

        /// <summary>
        /// The widest overload. Its argument order differs from the other overloads: the data
        /// provider comes third, right after the caption. All arguments, including the filtering
        /// expressions and the lookup flags, go to the base unchanged.
        /// </summary>
        public AutoInitLookupOption(String name, String caption, IListDataProvider dataProvider,
            String collectionClass,
            String keyField, String displayField, String displayField2, String displayField3,
            String keyProperty, String displayProperty, String descriptionProperty, String descriptionProperty2,
            ViewId listViewId, ProcedureId procedureId, int listId, string filterExpression,
            string dropDownFilteringExpression, bool useDifferentFilteringExpressionForDropDown, bool requirePerformLookup)
            : base(name, caption, dataProvider, collectionClass, keyField, displayField, displayField2, displayField3,
            keyProperty, displayProperty, descriptionProperty, descriptionProperty2,
            listViewId, procedureId, listId, filterExpression,
            dropDownFilteringExpression, useDifferentFilteringExpressionForDropDown, requirePerformLookup) { }

        public Type DataProviderType
        {
            get { return dataProviderType; }
            set { dataProviderType = value; }
        }

    }
}
