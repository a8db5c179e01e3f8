using DevExpress.XtraGrid.Printing;
using DevExpress.XtraGrid.Views.Base;
using GridViewContracts;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Расширение стандартного ViewPrintWrapper, необходимое для корректной печати.
    /// Если для печати представление было подменено другим, копии передаются обработчики исходного представления.
    /// </summary>
    public class OpViewPrintWrapper : ViewPrintWrapper
    {
        public OpViewPrintWrapper(BaseView view, bool isRootWrapper) : base(view, isRootWrapper) { }

        public OpViewPrintWrapper(BaseView view, bool isRootWrapper, CancelDelegate pendingCancelMethod) : base(view, isRootWrapper, pendingCancelMethod) { }

        /// <summary>
        /// When the base returns a substitute view for printing, the copy takes the source view's
        /// handlers.
        /// </summary>
        protected override BaseView CheckServerModePrint(BaseView view)
        {
            var sourceView = base.CheckServerModePrint(view);
            // The same view, or views that are not IGridViewFacade, are returned as they are.
            if (!ReferenceEquals(sourceView, view) && view is IGridViewFacade layoutView && sourceView is IGridViewFacade layoutViewCopy)
            {
                layoutViewCopy.SynchronizeHandler(layoutView);
            }
            return sourceView;
        }
    }
}
