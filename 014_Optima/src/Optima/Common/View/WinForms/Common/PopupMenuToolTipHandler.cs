/*
 * Forwards BeforeShow and GetActiveObjectInfo tooltip events from whichever ToolTipController
 * serves a popup menu's ribbon, so subscribers need not track ribbon or controller changes. It
 * follows the menu's RibbonChanged event to move its handlers from the old ribbon's controller to
 * the new one, and for OpRibbon instances also follows ToolTipControllerChanged. The current
 * ribbon is stored so Dispose can detach from both its controller and the ribbon.
 */
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using System;

using ToolTipControllerChangedEventArgs = Priteno.Common.View.WinForms.Controls.ToolTipControllerChangedEventArgs;
namespace Optima.Common.View.WinForms.Common
{
    public class PopupMenuToolTipHandler : IDisposable
    {
        private readonly OpPopupMenu _popupMenu;
        /// <summary>
        /// The ribbon last reported by RibbonChanged; null before the first change and after
        /// Dispose.
        /// </summary>
        private RibbonControl _ribbon;

        public PopupMenuToolTipHandler(OpPopupMenu menu)
        {
            _popupMenu = null;

            _popupMenu = menu;
            _popupMenu.RibbonChanged += menu_RibbonChanged;
        }

        public void Dispose()
        {
            _popupMenu.RibbonChanged -= menu_RibbonChanged;
            // A null new controller only unhooks the current one; with no ribbon both sides are
            // null and nothing happens.
            OnToolTipControllerChanged(GetToolTipController(_ribbon), null);
            if (_ribbon is OpRibbon opRibbon)
            {
                opRibbon.ToolTipControllerChanged -= opRibbon_ToolTipControllerChanged;
            }
            _ribbon = null;
        }

        public event EventHandler<ToolTipControllerShowEventArgs> BeforeShow;
        public event EventHandler<ToolTipControllerGetActiveObjectInfoEventArgs> GetActiveObjectInfo;

        private void menu_RibbonChanged(object sender, RibbonChangedEventArgs e)
        {
            _ribbon = e.NewRibbon;
            var oldToolTipController = GetToolTipController(e.OldRibbon);
            var newToolTipController = GetToolTipController(e.NewRibbon);
            // When both ribbons resolve to the same controller, for instance both falling back to
            // the default one, the handlers are left in place.
            if (oldToolTipController != newToolTipController)
            {
                OnToolTipControllerChanged(oldToolTipController, newToolTipController);
            }

            if (e.OldRibbon is OpRibbon oldOpRibbon)
            {
                oldOpRibbon.ToolTipControllerChanged -= opRibbon_ToolTipControllerChanged;
            }

            if (e.NewRibbon is OpRibbon newOpRibbon)
            {
                newOpRibbon.ToolTipControllerChanged += opRibbon_ToolTipControllerChanged;
            }
        }

        private void opRibbon_ToolTipControllerChanged(object sender, ToolTipControllerChangedEventArgs e)
        {
            OnToolTipControllerChanged(e.OldController, e.NewController);
        }

        private void OnToolTipControllerChanged(ToolTipController oldController, ToolTipController newController)
        {
            // In design mode handlers are neither attached nor removed.
            if (DesignModeCheck.DesignMode)
                return;

            if (oldController != null)
            {
                oldController.GetActiveObjectInfo -= OnGetActiveObjectInfo;
                oldController.BeforeShow -= OnBeforeShow;
            }

            if (newController != null)
            {
                newController.GetActiveObjectInfo += OnGetActiveObjectInfo;
                newController.BeforeShow += OnBeforeShow;
            }
        }

        private static ToolTipController GetToolTipController(RibbonControl ribbonControl)
        {
            if (ribbonControl == null)
                return null;

            // A ribbon without its own controller is served by the shared
            // ToolTipController.DefaultController, whose events are then forwarded.
            return ribbonControl.ToolTipController ?? ToolTipController.DefaultController;
        }
        private void OnBeforeShow(object sender, ToolTipControllerShowEventArgs e)
        {
            BeforeShow?.Invoke(sender, e);
        }

        private void OnGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            GetActiveObjectInfo?.Invoke(sender, e);
        }

    }
}
