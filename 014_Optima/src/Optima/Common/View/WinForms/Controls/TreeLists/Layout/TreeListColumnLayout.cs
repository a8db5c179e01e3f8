/*
 * Holds a serializable snapshot of one tree list column's settings: filter condition, name, footer
 * summaries, sort index and order, visible position and width. The column-taking constructor
 * copies these from a live TreeListColumn. The parameterless one lets XmlSerializer create
 * instances when reading XML back. Every property maps to an XML attribute, and its DefaultValue
 * lets XmlSerializer leave the attribute out when the value equals that default, so the fields
 * start at those same values.
 */
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Layout
{
    /// <summary>
    /// Warstwa pamięci konfiguracji kolumny TreeListColumn.
    /// </summary>
    [Serializable]
    public class TreeListColumnLayout
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AutoFilterCondition _autoFilterCondition;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SummaryItemType _rowFooterSummary;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _sortIndex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SortOrder _sortOrder;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SummaryItemType _summaryFooter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _visibleIndex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _width;

        /// <summary>
        /// Starts each field at the value named by its property's DefaultValue, so an object read
        /// from XML with omitted attributes matches what was written. The value -1 for the two
        /// indexes means no sort position and no visible position, and Width keeps the int default
        /// of 0.
        /// </summary>
        public TreeListColumnLayout()
        {
            _autoFilterCondition = AutoFilterCondition.Default;
            _name = string.Empty;
            _rowFooterSummary = SummaryItemType.None;
            _sortIndex = -1;
            _sortOrder = SortOrder.None;
            _summaryFooter = SummaryItemType.None;
            _visibleIndex = -1;
        }

        /// <summary>
        /// Resets the fields to their defaults and then overwrites every one from the column. The
        /// column must not be null, because its members are read directly.
        /// </summary>
        public TreeListColumnLayout(TreeListColumn column)
        {
            _autoFilterCondition = AutoFilterCondition.Default;
            _name = string.Empty;
            _rowFooterSummary = SummaryItemType.None;
            _sortIndex = -1;
            _sortOrder = SortOrder.None;
            _summaryFooter = SummaryItemType.None;
            _visibleIndex = -1;
            AutoFilterCondition = column.OptionsFilter.AutoFilterCondition;
            Name = column.Name;
            RowFooterSummary = column.RowFooterSummary;
            SortIndex = column.SortIndex;
            SortOrder = column.SortOrder;
            SummaryFooter = column.SummaryFooter;
            VisibleIndex = column.VisibleIndex;
            Width = column.Width;
        }

        [DefaultValue(AutoFilterCondition.Default)]
        [XmlAttribute]
        public AutoFilterCondition AutoFilterCondition
        {
            get => _autoFilterCondition;
            set => _autoFilterCondition = value;
        }

        [DefaultValue("")]
        [XmlAttribute]
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        [DefaultValue(SummaryItemType.None)]
        [XmlAttribute]
        public SummaryItemType RowFooterSummary
        {
            get => _rowFooterSummary;
            set => _rowFooterSummary = value;
        }

        /// <summary>
        /// Stays -1 when the column takes no part in sorting, and at -1 the attribute is left out
        /// of the XML.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(-1)]
        public int SortIndex
        {
            get => _sortIndex;
            set => _sortIndex = value;
        }

        [XmlAttribute]
        [DefaultValue(SortOrder.None)]
        public SortOrder SortOrder
        {
            get => _sortOrder;
            set => _sortOrder = value;
        }

        [DefaultValue(SummaryItemType.None)]
        [XmlAttribute]
        public SummaryItemType SummaryFooter
        {
            get => _summaryFooter;
            set => _summaryFooter = value;
        }

        [XmlAttribute]
        [DefaultValue(-1)]
        public int VisibleIndex
        {
            get => _visibleIndex;
            set => _visibleIndex = value;
        }

        [XmlAttribute]
        [DefaultValue(0)]
        public int Width
        {
            get => _width;
            set => _width = value;
        }
    }
}
