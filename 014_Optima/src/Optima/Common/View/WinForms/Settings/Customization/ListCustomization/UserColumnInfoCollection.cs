/*
 * Keeps an ordered, bindable list of user columns and derives cross-column data whenever the list
 * changes. OnListChanged reacts to added, deleted or reset items and to item changes named
 * "ColumnExpression" or "StyleByColumn". Expression changes first renumber every column's alias,
 * and each of these cases then recomputes, per column, the aliases and style aliases reached by
 * following StyleByColumn links. Recalculation waits for CompleteInitialization, so an instance
 * from the parameterless constructor, as XmlSerializer creates, defers the work until then;
 * CreateInstance does both steps.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Optima.Common.Helpers;
using Optima.Common.DataAccess;
using System.Xml.Serialization;

namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    [XmlType]
    public class UserColumnInfoCollection : BindingList<UserColumnInfo>
    {
        #region Constructors

        /// <summary>
        /// Hidden from the editor so that code calls CreateInstance; an instance made here does not
        /// recalculate until CompleteInitialization runs.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public UserColumnInfoCollection()
        {
            this.localListChanged = false;
            this.initialized = false;
            this.recalculateFields = false;
        }

        #endregion

        #region Public Methods

        public static UserColumnInfoCollection CreateInstance()
        {
            UserColumnInfoCollection item = new UserColumnInfoCollection();
            item.CompleteInitialization();
            return item;
        }

        /// <summary>
        /// Skips columns without an alias, which after renumbering are those with no data
        /// expression, and returns an array snapshot.
        /// </summary>
        public System.Collections.Generic.IEnumerable<CustomColumnExpression> GetColumnExpressions()
        {
            return this.Where(userColumn => !String.IsNullOrEmpty(userColumn.ColumnExpression.Alias))
                .Select(userColumn => userColumn.ColumnExpression)
                .ToArray();
        }

        /// <summary>
        /// The flag is set before replaying, so ExecuteRecalculateFields does the work instead of
        /// deferring it again.
        /// </summary>
        internal void CompleteInitialization()
        {
            this.initialized = true;
            if (this.recalculateFields)
            {
                this.ExecuteRecalculateFields();
                this.recalculateFields = false;
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// BindingList reports property changes of INotifyPropertyChanged items as ItemChanged,
        /// with a descriptor named after the property.
        /// </summary>
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            // While RebuildAliases writes aliases, the resulting ItemChanged events are neither
            // handled nor passed to base. This prevents recursion, and no listener sees them.
            if (this.localListChanged)
                return;

            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                if (e.PropertyDescriptor != null && e.PropertyDescriptor.Name == "ColumnExpression")
                {
                    this.RebuildAliases();
                    this.ExecuteRecalculateFields();
                }
                if (e.PropertyDescriptor != null && e.PropertyDescriptor.Name == "StyleByColumn")
                {
                    this.ExecuteRecalculateFields();
                }
            }
            else if (e.ListChangedType.In(ListChangedType.ItemAdded, ListChangedType.ItemDeleted, ListChangedType.Reset))
            {
                this.ExecuteRecalculateFields();
            }

            base.OnListChanged(e);
        }

        /// <summary>
        /// Clearing references first raises StyleByColumn changes, and so recalculation, while the
        /// column is still in the list; the ItemDeleted event then recalculates again without it.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            UserColumnInfo columnInfo = this[index];

            this.UpdateColumnStyles(columnInfo.Alias);
            base.RemoveItem(index);
        }
        #endregion

        #region Private Members

        static string GetColumnAlias(int index)
        {
            return "Usr_Column" + index.ToString();
        }

        bool localListChanged;
        bool initialized;

        /// <summary>
        /// Numbers only the columns that have a data expression, from 1 in list order. Example:
        /// three columns with expression, none, expression get Usr_Column1, empty, Usr_Column2.
        /// </summary>
        void RebuildAliases()
        {
            this.localListChanged = true;

            int expressionColumnIndex = 1;
            foreach (UserColumnInfo userColumn in this)
                if (!String.IsNullOrEmpty(userColumn.ColumnExpression.DataExpression))
                    userColumn.ColumnExpression.Alias = GetColumnAlias(expressionColumnIndex++);
                else
                    userColumn.ColumnExpression.Alias = String.Empty;

            this.localListChanged = false;
        }

        bool recalculateFields;

        /// <summary>
        /// Before initialization this only sets a flag. Example: column 1 links to "Usr_Column2",
        /// and column 2 has style expressions and no link. Column 1 then gets TotalStyleByColumns
        /// [Usr_Column1, Usr_Column2] and StyleFieldNames holding its own style alias, if any,
        /// followed by column 2's.
        /// </summary>
        void ExecuteRecalculateFields()
        {
            if (!this.initialized)
            {
                this.recalculateFields = true;
                return;
            }

            foreach (var colInfo in this)
            {
                var totalAliases = new System.Collections.Generic.List<string>();
                var styleAliases = new System.Collections.Generic.List<string>();

                totalAliases.Add(colInfo.Alias);
                if (colInfo.HasStyleExpressions)
                {
                    string str = colInfo.GetStyleAlias();
                    styleAliases.Add(str);
                }

                if (!String.IsNullOrEmpty(colInfo.StyleByColumn))
                    this.ProceedNestedColumns(totalAliases, styleAliases, colInfo.StyleByColumn);

                colInfo.TotalStyleByColumns = totalAliases.ToArray();
                colInfo.StyleFieldNames = styleAliases.ToArray();
            }
        }

        /// <summary>
        /// Walks the link chain recursively. A link to an unknown alias ends the chain quietly.
        /// Reaching an alias already collected throws LoopedUserColumnStylesException, which
        /// escapes OnListChanged before base.OnListChanged runs. Example: A links to B and B links
        /// to A gives [A, B], then A again, which throws.
        /// </summary>
        void ProceedNestedColumns(System.Collections.Generic.ICollection<string> totalColumns, System.Collections.Generic.ICollection<string> styleColumns, string columnName)
        {
            if (totalColumns == null || styleColumns == null || String.IsNullOrEmpty(columnName))
                throw new ArgumentException();

            UserColumnInfo colInfo = this.FirstOrDefault(columnInfo => columnInfo.Alias == columnName);
            if (colInfo != null)
            {
                if (totalColumns.Contains(colInfo.Alias))
                    throw new LoopedUserColumnStylesException();

                totalColumns.Add(colInfo.Alias);
                if (colInfo.HasStyleExpressions)
                {
                    string str = colInfo.GetStyleAlias();
                    styleColumns.Add(str);
                }

                if (!String.IsNullOrEmpty(colInfo.StyleByColumn))
                    this.ProceedNestedColumns(totalColumns, styleColumns, colInfo.StyleByColumn);
            }
        }


        /// <summary>
        /// Called from RemoveItem; each cleared setter raises its own ItemChanged and so its own
        /// recalculation.
        /// </summary>
        void UpdateColumnStyles(string alias)
        {
            foreach (UserColumnInfo colInfo in this)
                if (colInfo.StyleByColumn == alias)
                    colInfo.StyleByColumn = String.Empty;
        }

        #endregion
    }
}
