// Stands in for the banded views' option sets (the grid view's, as the banded views keep them).
using System.ComponentModel;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridOptionsBehavior : GridOptionsBehavior
    {
        public BandedGridOptionsBehavior() { }
        public BandedGridOptionsBehavior(ColumnView view) : base(view) { }
    }
    /// <summary>
    /// Only band moving and resizing are kept here; DevExpress's class also has further band
    /// settings, such as AllowChangeBandParent.
    /// </summary>
    public class BandedGridOptionsCustomization : GridOptionsCustomization
    {
        [DefaultValue(true)] public virtual bool AllowBandMoving { get; set; } = true;
        [DefaultValue(true)] public virtual bool AllowBandResizing { get; set; } = true;
    }
    public class BandedGridOptionsView : GridOptionsView
    {
        [DefaultValue(true)] public virtual bool ShowBands { get; set; } = true;
    }
    public class BandedGridOptionsHint : GridOptionsHint
    {
        [DefaultValue(true)] public virtual bool ShowBandHeaderHints { get; set; } = true;
    }
    public class BandedGridOptionsPrint : GridOptionsPrint
    {
        [DefaultValue(true)] public virtual bool PrintBandHeader { get; set; } = true;
    }
    public class AdvBandedGridOptionsView : BandedGridOptionsView { }
    public class AdvBandedGridOptionsSelection : GridOptionsSelection { }
    public class AdvBandedGridOptionsNavigation : GridOptionsNavigation { }
    public class AdvBandedGridOptionsClipboard : GridOptionsClipboard { }
}
