using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.Helpers;
using DevExpress.Utils;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    #region OpCardViewInfoRegistrator
    /// <summary>
    /// Klasa interne - rejejstracja widoków OP z DevExpressowymi paintstyles'ami
    /// </summary>
    public class OpCardViewInfoRegistrator : CardInfoRegistrator
    {
        /// <summary>
        /// Nazwa widoku.
        /// </summary>
        public override string ViewName
        {
            // The registration is identified by this name, so it must not clash with any other
            // registered view name.
            get { return "OpCardView"; }
        }

        /// <summary>
        /// Tworzenie obiektu bazowego BaseView dla zarejestrowanego widoku danych.
        /// </summary>
        /// <param name="grid">GridControl</param>
        /// <returns>Obiekt klasy BaseView</returns>
        public override BaseView CreateView(GridControl grid)
        {
            return new OpCardView(grid);
        }

        /// <summary>
        /// CreateViewInfo
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            return new OpCardViewInfo(view as CardView);
        }

        /// <summary>
        /// CreateHandler
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override BaseViewHandler CreateHandler(BaseView view)
        {
            return new OpCardViewHandler(view as CardView);
        }

        /// <summary>
        /// RegisterViewPaintStyles
        /// </summary>
        protected override void RegisterViewPaintStyles()
        {
            // No base call is made, so only these Op styles are registered, and each one creates
            // OpCardPainter.
            PaintStyles.Add(new OpCardPaintStyle());
            PaintStyles.Add(new OpCardWindowsXPPaintStyle());
            PaintStyles.Add(new OpCard3DPaintStyle());
            PaintStyles.Add(new OpCardUltraFlatPaintStyle());
            PaintStyles.Add(new OpCardOffice2003PaintStyle());
            PaintStyles.Add(new OpCardMixedXPPaintStyle());
            PaintStyles.Add(new OpCardSkinPaintStyle());
        }
    }
    #endregion

    #region OpWinExplorerViewInfoRegistrator
    /// <summary>
    /// OpWinExplorerViewInfoRegistrator
    /// </summary>
    public class OpWinExplorerViewInfoRegistrator : WinExplorerViewInfoRegistrator
    {
        /// <summary>
        /// Nazwa widoku.
        /// </summary>
        public override string ViewName
        {
            get { return "OpWinExplorerView"; }
        }

        /// <summary>
        /// Tworzenie obiektu bazowego BaseView dla zarejestrowanego widoku danych.
        /// </summary>
        /// <param name="grid">GridControl</param>
        /// <returns>Obiekt klasy BaseView</returns>
        public override BaseView CreateView(GridControl grid)
        {
            return new OpWinExplorerView(grid);
        }

        /// <summary>
        /// CreateViewInfo
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            // This registrator does not override RegisterViewPaintStyles, so the inherited paint
            // styles and their painters stay in use.
            return new OpWinExplorerViewInfo(view as OpWinExplorerView);
        }

        /// <summary>
        /// CreateHandler
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override BaseViewHandler CreateHandler(BaseView view)
        {
            return new OpWinExplorerViewHandler(view as OpWinExplorerView);
        }
    }
    #endregion

    #region OpGridListViewInfoRegistrator
    /// <summary>
    /// Registers the view under the name "OpGridListView" (the name its grid's CreateDefaultView asks for), with its
    /// view info, handler and the Op grid paint styles of OpGridInfoRegistrator.
    /// </summary>
    public class OpGridListViewInfoRegistrator : OpGridInfoRegistrator
    {
        public override string ViewName
        {
            get { return "OpGridListView"; }
        }

        public override BaseView CreateView(GridControl grid)
        {
            return new OpGridListView(grid);
        }

        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            return new Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure.OpGridListViewInfo(view as OpGridListView);
        }

        public override BaseViewHandler CreateHandler(BaseView view)
        {
            return new Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure.OpGridListViewHandler(view as OpGridListView);
        }
    }
    #endregion

    #region OpGridSublistViewInfoRegistrator
    /// <summary>
    /// Registers the view under the name "OpGridSublistView" (the name its grid's CreateDefaultView asks for), with its
    /// view info, handler and the Op grid paint styles of OpGridInfoRegistrator.
    /// </summary>
    public class OpGridSublistViewInfoRegistrator : OpGridInfoRegistrator
    {
        public override string ViewName
        {
            get { return "OpGridSublistView"; }
        }

        public override BaseView CreateView(GridControl grid)
        {
            return new OpGridSublistView(grid);
        }

        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            return new Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure.OpGridSublistViewInfo(view as OpGridSublistView);
        }

        public override BaseViewHandler CreateHandler(BaseView view)
        {
            return new OpGridBaseViewHandler(view as OpGridViewBase);
        }
    }
    #endregion

    #region OpGridLookupListViewInfoRegistrator
    /// <summary>
    /// Registers the view under the name "OpGridLookupListView" (the name its grid's CreateDefaultView asks for), with its
    /// view info, handler and the Op grid paint styles of OpGridInfoRegistrator.
    /// </summary>
    public class OpGridLookupListViewInfoRegistrator : OpGridInfoRegistrator
    {
        public override string ViewName
        {
            get { return "OpGridLookupListView"; }
        }

        public override BaseView CreateView(GridControl grid)
        {
            return new OpGridLookupListView(grid);
        }

        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            return new Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure.OpGridLookupListViewInfo(view as OpGridLookupListView);
        }

        public override BaseViewHandler CreateHandler(BaseView view)
        {
            return new OpGridBaseViewHandler(view as OpGridViewBase);
        }
    }
    #endregion

    #region OpGridRegularRowNavigator
    /// <summary>
    /// OpGridRegularRowNavigator
    /// </summary>
    public class OpGridRegularRowNavigator : GridRegularRowNavigator
    {
        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="handler"></param>
        public OpGridRegularRowNavigator(GridHandler handler)
            : base(handler)
        {
        }

        /// <summary>
        /// OnMouseDown
        /// </summary>
        /// <param name="hitInfo"></param>
        /// <param name="e"></param>
        public override bool OnMouseDown(GridHitInfo hitInfo, DXMouseEventArgs e)
        {
            // The base navigator runs first; the editor is considered only when it handled the
            // click.
            bool handled = base.OnMouseDown(hitInfo, e);
            // The click must be a left click in the default view state, with any modifier key
            // held, on the column that already has focus.
            if (handled && e.Button == System.Windows.Forms.MouseButtons.Left && View.IsDefaultState
                && System.Windows.Forms.Control.ModifierKeys != System.Windows.Forms.Keys.None
                && View.FocusedColumn == DownPointHitInfo.Column)
            {
                // These hard casts throw InvalidCastException if the navigator is attached to
                // another grid or view type.
                OpGridBase gridControl = (OpGridBase)View.GridControl;
                OpGridViewBase gridView = (OpGridViewBase)View;
                // Both indexes are read by property name through ReflectionHelper, so a renamed or
                // missing property fails only at run time.
                int hitInfoIndex = (int)ReflectionHelper.GetProperty(typeof(GridHitInfo), DownPointHitInfo, "ListSourceRowIndex");
                int gridViewFocusedIndex = (int)ReflectionHelper.GetProperty(typeof(ColumnView), gridView, "FocusedListSourceIndex");
                // Comparing data-source indexes limits this to the focused row; for example, with
                // focus on source row 5, only a click on row 5 opens the editor.
                if (hitInfoIndex == gridViewFocusedIndex)
                {
                    gridView.ShowEditorOnMouse(true);
                    if (gridView.IsEditing)
                    {
                        // Mouse capture is released once the editor is open, so the grid control
                        // no longer holds the mouse after this click.
                        gridControl.MouseCaptureOwner = null;
                    }
                }
            }
            return handled;
        }
    }
    #endregion
}
