/*
 * Sets up the view options for the cell-merging sublist, extending the sublist view options. It
 * turns on the summary footer and the auto-filter row and adds a horizontal-merge flag that Assign
 * carries between option objects of this type.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Optima.Common.View.WinForms.Controls.Inner;
using Optima.Common.View.WinForms.Controls.TreeLists.Options.Sublist;
using DevExpress.XtraTreeList.Columns;
using DevExpress.Utils.Controls;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.List
{
    public class OpTreeListOptionsView_WithCellMerging : OpTreeSublistOptionsView
    {
        public OpTreeListOptionsView_WithCellMerging(OpInnerTreeSublist_WithCellMerging treeList)
            : base(treeList)
        {
            // These values are kept equal to the DefaultValue attributes, so designer
            // serialization skips them unless a user changes them.
            ShowSummaryFooter = true;
            ShowAutoFilterRow = true;
        }

        [DefaultValue(true)]
        [Description("Określa, czy domyślnym podsumowaniem pierwszej widocznej kolumny ma być zawsze licznik")]
        public bool OverrideFirstSummary { get; set; }

        [DefaultValue(true)]
        public override bool ShowSummaryFooter
        {
            get { return base.ShowSummaryFooter; }
            set { base.ShowSummaryFooter = value; }
        }

        [DefaultValue(true)]
        public override bool ShowAutoFilterRow
        {
            get { return base.ShowAutoFilterRow; }
            set { base.ShowAutoFilterRow = value; }
        }

        /// <summary>
        /// The base part is copied first. AllowHorizontalMerge is copied only when the source is
        /// this same type; for any other options type only the base part changes.
        /// </summary>
        public override void Assign(BaseOptions options)
        {
            base.Assign(options);

            var optionsList = options as OpTreeListOptionsView_WithCellMerging;
            if (optionsList == null)
                return;

            AllowHorizontalMerge = optionsList.AllowHorizontalMerge;
        }

        /// <summary>
        /// Hidden from the property grid, so it can be set only in code or by Assign; the
        /// initializer matches DefaultValue(false).
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool AllowHorizontalMerge { get; set; } = false;
    }
}
