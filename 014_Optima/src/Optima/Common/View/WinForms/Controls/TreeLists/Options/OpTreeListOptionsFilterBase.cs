/*
 * Filter options for tree lists that turn off the filter editor, expand nodes while filtering and
 * use standard filter mode.
 */
using DevExpress.XtraTreeList;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Options
{
    public class OpTreeListOptionsFilterBase : TreeListOptionsFilter
    {
        /// <summary>
        /// These values must match the DefaultValue attributes below; otherwise the designer would
        /// treat the defaults as changed and serialize them.
        /// </summary>
        public OpTreeListOptionsFilterBase()
        {
            AllowFilterEditor = false;
            ExpandNodesOnFiltering = true;
            FilterMode = FilterMode.Standard;
        }

        [DefaultValue(false)]
        public override bool AllowFilterEditor
        {
            get => base.AllowFilterEditor;
            set => base.AllowFilterEditor = value;
        }

        [DefaultValue(true)]
        public override bool ExpandNodesOnFiltering
        {
            get => base.ExpandNodesOnFiltering;
            set => base.ExpandNodesOnFiltering = value;
        }

        /// <summary>
        /// Hidden from the property grid, so the mode stays Standard unless it is set in code.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(FilterMode.Standard)]
        public override FilterMode FilterMode
        {
            get => base.FilterMode;
            set => base.FilterMode = value;
        }
    }
}
