// Stands in for DevExpress.XtraGrid.Views.WinExplorer: an explorer-style view of the rows (listed by the grid), its view info, handler and registrator.
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Views.WinExplorer
{
    public class WinExplorerView : ColumnView
    {
        public WinExplorerView() { }
        public WinExplorerView(GridControl ownerGrid) : base(ownerGrid) { }
        protected override string ViewName => "WinExplorerView";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public WinExplorerViewColumns ColumnSet { get; } = new WinExplorerViewColumns();
    }

    /// <summary>Which columns give an item's text, description, check box and images.</summary>
    public class WinExplorerViewColumns
    {
        [DefaultValue(null)] public GridColumn TextColumn { get; set; }
        [DefaultValue(null)] public GridColumn DescriptionColumn { get; set; }
        [DefaultValue(null)] public GridColumn CheckBoxColumn { get; set; }
        [DefaultValue(null)] public GridColumn GroupColumn { get; set; }
        [DefaultValue(null)] public GridColumn SmallImageColumn { get; set; }
        [DefaultValue(null)] public GridColumn MediumImageColumn { get; set; }
        [DefaultValue(null)] public GridColumn LargeImageColumn { get; set; }
        [DefaultValue(null)] public GridColumn ExtraLargeImageColumn { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.WinExplorer.ViewInfo
{
    /// <summary>
    /// This stub computes no item layout. The real view info places each item's image, text and
    /// check box.
    /// </summary>
    public class WinExplorerViewInfo : BaseViewInfo
    {
        public WinExplorerViewInfo(WinExplorerView view) : base(view) { }
    }
}

namespace DevExpress.XtraGrid.Views.WinExplorer.Handler
{
    public class WinExplorerViewHandler : BaseViewHandler
    {
        public WinExplorerViewHandler(BaseView view) : base(view) { }
    }
}

namespace DevExpress.XtraGrid.Registrator
{
    using DevExpress.XtraGrid.Views.WinExplorer;

    public class WinExplorerViewInfoRegistrator : BaseInfoRegistrator
    {
        public override string ViewName => "WinExplorerView";
        public override BaseView CreateView(GridControl grid) => new WinExplorerView(grid);
        public override BaseViewInfo CreateViewInfo(BaseView view) => new DevExpress.XtraGrid.Views.WinExplorer.ViewInfo.WinExplorerViewInfo(view as WinExplorerView);
        public override BaseViewHandler CreateHandler(BaseView view) => new DevExpress.XtraGrid.Views.WinExplorer.Handler.WinExplorerViewHandler(view);
    }
}
