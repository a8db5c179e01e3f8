// Stands in for DevExpress.XtraGrid.Printing.ViewPrintWrapper: the wrapper a grid prints a view through (no printing engine; keeps its view).
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Printing
{
    public delegate void CancelDelegate();

    public class ViewPrintWrapper
    {
        public ViewPrintWrapper(BaseView view, bool isRootWrapper) { View = view; IsRootWrapper = isRootWrapper; }
        public ViewPrintWrapper(BaseView view, bool isRootWrapper, CancelDelegate pendingCancelMethod) : this(view, isRootWrapper) { PendingCancelMethod = pendingCancelMethod; }
        public CancelDelegate PendingCancelMethod { get; }
        public BaseView View { get; }
        public bool IsRootWrapper { get; }
        /// <summary>The view to print for a view (itself).</summary>
        protected virtual BaseView CheckServerModePrint(BaseView view) => view;
    }
}
