/*
 * Sets up the view options for the list tree control so that the summary footer, the auto-filter
 * row and the first-summary override are all on by default.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Utils.Controls;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.List
{
    public class OpTreeListOptionsView : OpTreeListOptionsViewBase
    {
        public OpTreeListOptionsView(OpTreeList treeList)
            : base(treeList)
        {
            // These values match the DefaultValue attributes below, so the designer sees them as
            // unchanged and does not write them into generated code.
            OverrideFirstSummary = true;
            ShowSummaryFooter = true;
            ShowAutoFilterRow = true;
        }

        [DefaultValue(true)]
        [Description("Określa, czy domyślnym podsumowaniem pierwszej widocznej kolumny ma być zawsze licznik")]
        public bool OverrideFirstSummary { get; set; }

        /// <summary>
        /// This override and the next only attach a true default; reads and writes go straight to
        /// the base property.
        /// </summary>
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
    }
}
