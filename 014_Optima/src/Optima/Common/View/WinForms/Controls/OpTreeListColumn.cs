/*
 * Defines a tree list column with extra properties: style and sort field names, a preceding column
 * used to place this column when an older layout lacks it, a recordset-object field name and a
 * summary mode. Its FieldName setter lower-cases names when ControlsConfig.UseLowerCaseFieldNames
 * is set. On a real change it notifies the owning OpTreeList, which passes the column on to a
 * server-mode adapter. Option objects come from Op-specific Create* overrides, and the re-declared
 * OptionsColumn and OptionsFilter cast back to those types. Turning on a Disable*Summary option
 * clears a footer that uses that summary type.
 */
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using OpTreeListOptionsColumn = Priteno.Common.View.WinForms.Controls.TreeLists.Options.Column.OpTreeListOptionsColumn;
using OpTreeListOptionsColumnFilter = Priteno.Common.View.WinForms.Controls.TreeLists.Options.Column.OpTreeListOptionsColumnFilter;
namespace Optima.Common.View.WinForms.Controls
{
    using Optima.Common.View.WinForms.Controls.Infrastructure;
    using Optima.Common.View.WinForms.Controls.TreeLists;
    using Optima.Common.View.WinForms.Settings;

    /// <summary>
    /// The IListColumn members forward to TreeList, Format, ColumnType and FilterMode.
    /// </summary>
    public class OpTreeListColumn :
        TreeListColumn,
        IUserColumn,
        IListColumn
    {
        OpTreeListColumn previousColumn = null;
        string objectBehindRecordsetFieldName = string.Empty;
        TreeListSummaryMode summaryModeField = TreeListSummaryMode.AllNodes;
        /// <summary>
        /// Both name arrays start empty rather than null, matching the Reset methods and what
        /// ShouldSerialize treats as nothing to save.
        /// </summary>
        string[] sortFieldNames = new string[0];
        bool isUserColumn = false;
        string[] styleFieldNames = new string[0];
        bool unboundTypeSet = false;
        /// <summary>
        /// Sets an empty field name and all-nodes summaries. The field name goes through the
        /// overriding FieldName setter below.
        /// </summary>
        public OpTreeListColumn() {
            this.FieldName = String.Empty;
            this.AllNodesSummary = true;
        }

        IEditableDataViewer IListColumn.DataViewer
        {
            get { return this.TreeList; }
        }

        FormatInfo IListColumn.DisplayFormat
        {
            get { return this.Format; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsUserColumn
        {
            get
            {
                return this.isUserColumn;
            }
            set
            {
                this.isUserColumn = value;
            }
        }

        [Category("Data")]
        [Description("Nazwy pól określających styl kolumny")]
        public string[] StyleFieldNames
        {
            get { return styleFieldNames; }
            set { styleFieldNames = value; }
        }

        /// <summary>
        /// The Reset and ShouldSerialize pair follows the ComponentModel naming pattern that the
        /// designer uses to reset this property and decide whether to write it. Null or empty
        /// arrays are not serialized. SortFieldNames has the same pair further down.
        /// </summary>
        private void ResetStyleFieldNames()
        {
            this.StyleFieldNames = new string[0];
        }

        private bool ShouldSerializeStyleFieldNames()
        {
            return (this.StyleFieldNames != null) && (this.StyleFieldNames.Length > 0);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UnboundTypeSet
        {
            get
            {
                return this.unboundTypeSet;
            }
            set
            {
                this.unboundTypeSet = value;
            }
        }

        /// <summary>
        /// Two columns are equal when Object.Equals says so, which includes both being null.
        /// Otherwise both must be non-null and share a non-empty FieldName. Two distinct columns
        /// with empty field names are not equal, and neither is a column compared with null.
        /// </summary>
        public static bool ColumnEquals(TreeListColumn column1, TreeListColumn column2)
        {
            if (Object.Equals(column1, column2))
            {
                return true;
            }

            return ((column1 != null) && (column2 != null) && !String.IsNullOrEmpty(column1.FieldName) && (column1.FieldName == column2.FieldName));
        }

        /// <summary>
        /// Provides access to the column's options.
        /// </summary>
        [Category("Options")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Provides access to the column's options.")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpTreeListOptionsColumn OptionsColumn
        {
            get { return base.OptionsColumn as OpTreeListOptionsColumn; }
        }

        /// <summary>
        /// Provides access to the column's filter options.
        /// </summary>
        [Category("Options")]
        [Description("Provides access to the column's filter options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpTreeListOptionsColumnFilter OptionsFilter
        {
            get { return base.OptionsFilter as OpTreeListOptionsColumnFilter; }
        }

        [Category("Data")]
        [Description("Gets or sets the name of the database field assigned to the current column.")]
        [DefaultValue("")]
        [TypeConverter(typeof(OpColumnFieldNameTypeConverter))]
        public new string FieldName
        {
            get
            {
                return base.FieldName;
            }
            set
            {
                string oldName = this.FieldName;
                // The old name is lower-cased too, so a difference in case alone does not count as
                // a change. For example, a stored "Name" (set while the flag was off) assigned
                // "NAME" compares "name" with "name" and sends no notification.
                if (!string.IsNullOrEmpty(oldName) && ControlsConfig.UseLowerCaseFieldNames)
                {
                    oldName = oldName.ToLowerInvariant();
                }

                if (!string.IsNullOrEmpty(value) && ControlsConfig.UseLowerCaseFieldNames)
                {
                    base.FieldName = value.ToLowerInvariant();
                }
                else
                {
                    base.FieldName = value;
                }

                // Only a real change notifies the owner, and only when the owner is an OpTreeList.
                // Any other owner, or no owner, is not notified.
                if (oldName != this.FieldName)
                {
                    OpTreeList treeList = this.TreeList as OpTreeList;
                    if (treeList != null)
                    {
                        treeList.OnColumnFieldNameChanged(this);
                    }
                }
            }
        }

        /// <summary>
        /// Nazwy pól, po których kolumna będzie sortowana
        /// </summary>
        [Category("Data")]
        [Description("Nazwy pól, po których kolumna będzie sortowana")]
        public string[] SortFieldNames
        {
            get { return sortFieldNames; }
            set { sortFieldNames = value; }
        }

        /// <summary>
        /// Kolumna, za którą zostanie umieszczona dana kolumna po wczytywaniu starszego layoutu, który jej nie zawiera
        /// </summary>
        [Category("Behavior")]
        [Description("Kolumna, za którą zostanie umieszczona dana kolumna po wczytywaniu starszego layoutu, który jej nie zawiera")]
        [DefaultValue(null)]
        public OpTreeListColumn PrecedingColumn
        {
            get { return this.previousColumn; }
            set { this.previousColumn = value; }
        }

        protected override TreeListOptionsColumn CreateOptionsColumn()
        {
            return new OpTreeListOptionsColumn();
        }

        protected override TreeListOptionsColumnFilter CreateOptionsFilter()
        {
            return new OpTreeListOptionsColumnFilter(this);
        }

        /// <summary>
        /// Tylko do edycji in-place na rekordsetach! Nazwa pola w obiekcie odpowiadającego polu FieldName dla rekordseta.
        /// </summary>
        [Category("Data")]
        [Description("Tylko do edycji in-place na rekordsetach! Nazwa pola w obiekcie odpowiadającego polu FieldName dla rekordseta.")]
        [DefaultValue("")]
        public string ObjectBehindRecordsetFieldName
        {
            get { return this.objectBehindRecordsetFieldName; }
            set { this.objectBehindRecordsetFieldName = value; }
        }

        /// <summary>
        /// Determines whether the summary values of the current column are calculated for all node, or only for expanded ones.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new bool AllNodesSummary
        {
            // Hidden from the designer, serialization and code completion; it only passes through
            // to the base property.
            get
            {
                return base.AllNodesSummary;
            }
            set
            {
                base.AllNodesSummary = value;
            }
        }

        /// <summary>
        /// Kept in its own field with AllNodes as the default. Nothing in this class links it to
        /// AllNodesSummary.
        /// </summary>
        [DefaultValue(TreeListSummaryMode.AllNodes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public TreeListSummaryMode SummaryMode
        {
            get
            {
                return this.summaryModeField;
            }
            set
            {
                this.summaryModeField = value;
            }
        }

        /// <summary>
        /// Hides the base TreeList with the Op base type. It returns null when the owner is not an
        /// OpTreeListBase, which also makes IListColumn.DataViewer null.
        /// </summary>
        protected OpTreeListBase TreeList
        {
            get
            {
                return base.TreeList as OpTreeListBase;
            }
        }

        protected override void OnOptionsColumnChanged(object sender, BaseOptionChangedEventArgs e)
        {
            // When a Disable*Summary option changes while the footer uses that same summary type,
            // and the new value converts to true, the footer is reset to None before the base
            // handler runs. For example, enabling DisableSumSummary on a Sum footer clears it,
            // while on a Count footer it changes nothing.
            if ((e.Name == "DisableAverageSummary" && this.SummaryFooter == DevExpress.XtraTreeList.SummaryItemType.Average) ||
                (e.Name == "DisableCountSummary" && this.SummaryFooter == DevExpress.XtraTreeList.SummaryItemType.Count) ||
                (e.Name == "DisableMaxSummary" && this.SummaryFooter == DevExpress.XtraTreeList.SummaryItemType.Max) ||
                (e.Name == "DisableMinSummary" && this.SummaryFooter == DevExpress.XtraTreeList.SummaryItemType.Min) ||
                (e.Name == "DisableSumSummary" && this.SummaryFooter == DevExpress.XtraTreeList.SummaryItemType.Sum))
            {
                if (Convert.ToBoolean(e.NewValue))
                {
                    this.SummaryFooter = DevExpress.XtraTreeList.SummaryItemType.None;
                }
            }

            base.OnOptionsColumnChanged(sender, e);
        }

        private void ResetSortFieldNames()
        {
            this.SortFieldNames = new string[0];
        }

        private bool ShouldSerializeSortFieldNames()
        {
            return (this.SortFieldNames != null) && (this.SortFieldNames.Length > 0);
        }

        public override DevExpress.Data.Utils.AnnotationAttributes ColumnAnnotationAttributes
        {
            get
            {
                // If the base getter throws ArgumentException, DevExpress
                // AnnotationAttributes.Reset() is called and the getter is tried once more. An
                // exception from the second try propagates to the caller.
                try
                {
                    return base.ColumnAnnotationAttributes;
                }
                catch (ArgumentException)
                {
                    DevExpress.Data.Utils.AnnotationAttributes.Reset();
                    return base.ColumnAnnotationAttributes;
                }
            }
        }

        Type IListColumn.ColumnType
        {
            get { return base.ColumnType; }
        }

        DevExpress.XtraGrid.ColumnFilterMode IListColumn.FilterMode
        {
            get
            {
                return this.FilterMode;
            }
            set
            {
                this.FilterMode = value;
            }
        }
    }
}
