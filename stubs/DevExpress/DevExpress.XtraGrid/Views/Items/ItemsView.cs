// Stands in for DevExpress.XtraGrid.Views.Items.ItemsView: a view that shows each row as an item (listed by the grid); raises QueryItemTemplate per row.
using System;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Items
{
    public class ItemsView : ColumnView
    {
        private static readonly object queryItemTemplate = new object();
        public ItemsView() { }
        public ItemsView(GridControl ownerGrid) : base(ownerGrid) { }
        protected override string ViewName => "ItemsView";
        public object HtmlImages { get; set; }
        public DevExpress.Utils.Html.HtmlTemplate HtmlTemplate { get; } = new DevExpress.Utils.Html.HtmlTemplate();
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public event QueryItemTemplateEventHandler QueryItemTemplate { add => Events.AddHandler(queryItemTemplate, value); remove => Events.RemoveHandler(queryItemTemplate, value); }
        protected internal virtual void RaiseQueryItemTemplate(QueryItemTemplateEventArgs e) => (Events[queryItemTemplate] as QueryItemTemplateEventHandler)?.Invoke(this, e);
    }

    public class QueryItemTemplateEventArgs : EventArgs
    {
        public QueryItemTemplateEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
        /// <summary>The template the row's item is shown with.</summary>
        public DevExpress.Utils.Html.HtmlTemplate Template { get; } = new DevExpress.Utils.Html.HtmlTemplate();
    }
    public delegate void QueryItemTemplateEventHandler(object sender, QueryItemTemplateEventArgs e);

    /// <summary>A mouse event on an element of a row's item.</summary>
    public class ItemsViewHtmlElementMouseEventArgs : DevExpress.Utils.Html.DxHtmlElementMouseEventArgs
    {
        public ItemsViewHtmlElementMouseEventArgs(int rowHandle, object row, DevExpress.Utils.Html.DxHtmlElement element, System.Windows.Forms.MouseEventArgs mouseArgs) : base(element, mouseArgs) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }
}
