/*
 * Captures a tree list's layout as an XML-serializable object: the layout version string, one
 * TreeListColumnLayout per column in the list's column order, and whether the row and summary
 * footers are shown. The TreeList constructor reads these straight from the control's
 * OptionsLayout, Columns and OptionsView. The parameterless constructor leaves an empty column
 * list and an empty version for XmlSerializer to fill.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Layout
{
    /// <summary>
    /// Warstwa pamięci konfiguracji TreeList'y.
    /// </summary>
    [Serializable]
    [XmlRoot("TreeListLayout")]
    public class TreeListLayout
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _layoutVersion;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<TreeListColumnLayout> _columns;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showRowFooterSummary;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showSummaryFooter;

        public TreeListLayout()
        {
            _layoutVersion = string.Empty;
            _columns = new List<TreeListColumnLayout>();
        }

        public TreeListLayout(TreeList treeList)
        {
            _layoutVersion = string.Empty;
            _columns = new List<TreeListColumnLayout>();
            LayoutVersion = treeList.OptionsLayout.LayoutVersion;
            foreach (TreeListColumn column in treeList.Columns)
            {
                Columns.Add(new TreeListColumnLayout(column));
            }

            ShowRowFooterSummary = treeList.OptionsView.ShowRowFooterSummary;
            ShowSummaryFooter = treeList.OptionsView.ShowSummaryFooter;
        }

        [XmlAttribute]
        [DefaultValue("")]
        public string LayoutVersion
        {
            get => _layoutVersion;
            set => _layoutVersion = value;
        }

        /// <summary>
        /// Serialized as a Columns element with one Column child per entry. Both constructors
        /// create the list, so it is empty rather than null unless a caller assigns null.
        /// </summary>
        [XmlArray("Columns")]
        [XmlArrayItem("Column")]
        public List<TreeListColumnLayout> Columns
        {
            get => _columns;
            set => _columns = value;
        }

        /// <summary>
        /// Both footer flags rely on the bool default of false, which is also their DefaultValue,
        /// so they are written only when true.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(false)]
        public bool ShowRowFooterSummary
        {
            get => _showRowFooterSummary;
            set => _showRowFooterSummary = value;
        }

        [XmlAttribute]
        [DefaultValue(false)]
        public bool ShowSummaryFooter
        {
            get => _showSummaryFooter;
            set => _showSummaryFooter = value;
        }
    }
}
