namespace Optima.Common.View.WinForms.Controls.Inner
{
    using System.ComponentModel;
    using DevExpress.XtraTreeList;
    using Optima.Common.View.WinForms.Controls.TreeLists.Options.List;

    /// <summary>
    /// The inner tree sublist of OpTreeListSublistOnlyControl: its view options are
    /// OpTreeListOptionsView_WithCellMerging, and CheckLevel is the first node level
    /// that can be checked (set by OpTreeListHideCheckBoxHelper; -1 lets every level be checked).
    /// </summary>
    [ToolboxItem(false)]
    public class OpInnerTreeSublist_WithCellMerging : OpInnerTreeSublist
    {
        [DefaultValue(-1)]
        public int CheckLevel { get; set; } = -1;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpTreeListOptionsView_WithCellMerging OptionsView
        {
            get { return base.OptionsView as OpTreeListOptionsView_WithCellMerging; }
        }

        protected override TreeListOptionsView CreateOptionsView()
        {
            return new OpTreeListOptionsView_WithCellMerging(this);
        }
    }
}
