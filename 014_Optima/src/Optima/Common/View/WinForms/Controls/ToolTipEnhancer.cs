/*
 * Turns plain DevExpress tooltips shown by a ToolTipController (the default controller unless
 * another is given) into SuperToolTips with HTML text. Tooltips over OpGridColumnHeaderIcon grid
 * objects are shown with AutoHide off. Only the first enhancer on a thread subscribes to
 * BeforeShow, tracked through the thread-static currentEnhancer. Dispose unsubscribes only that
 * enhancer, and every Dispose destroys the controller's tool window through a delegate bound by
 * reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using DevExpress.Utils;
using System.Linq.Expressions;
using DevExpress.XtraGrid;
using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.Helpers;

using OpGridColumnHeaderIcon = Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure.OpGridColumnHeaderIcon;
namespace Optima.Common.View.WinForms.Controls
{
    public class ToolTipEnhancer : IDisposable
    {
        private readonly ToolTipController toolTipController;
        /// <summary>
        /// Per-thread marker of the enhancer that owns the BeforeShow subscription.
        /// </summary>
        [ThreadStatic]
        public static ToolTipEnhancer currentEnhancer = null;

        private static readonly Action<ToolTipController, bool> destroyToolWindow;

        static ToolTipEnhancer()
        {
            // Binds once to the controller's DestroyToolWindow(bool) method, found by reflection.
            // The delegate takes the controller instance as its first argument.
            destroyToolWindow = (Action<ToolTipController, bool>)Delegate.CreateDelegate(typeof(Action<ToolTipController, bool>), ReflectionHelper.GetMethodInfo(typeof(ToolTipController), "DestroyToolWindow", new Type[] { typeof(bool) }));
        }

        /// <summary>Enhances the tooltips of the default controller (the one every control uses unless given another).</summary>
        public ToolTipEnhancer()
            : this(ToolTipController.DefaultController)
        {
        }

        private ToolTipEnhancer(ToolTipController tooltipController)
        {
            toolTipController = tooltipController;

            // A second enhancer on the same thread keeps the controller but does not subscribe, so
            // tooltips are not enhanced twice.
            if (currentEnhancer == null)
            {
                tooltipController.BeforeShow += OnBeforeShow;
                currentEnhancer = this;
            }
        }

        private void OnBeforeShow(object sender, ToolTipControllerShowEventArgs e)
        {
            EnhanceTooltip(e);
        }

        public static void EnhanceTooltip(ToolTipControllerShowEventArgs e)
        {
            // Only Default or Standard tooltips without a SuperTip are converted; their image and
            // text carry over.
            if (new[] { ToolTipType.Default, ToolTipType.Standard }.Contains(e.ToolTipType) && e.SuperTip == null)
            {
                var superToolTipSetupArgs = new SuperToolTipSetupArgs();
                superToolTipSetupArgs.Contents.Image = e.ToolTipImage;
                superToolTipSetupArgs.Contents.Text = e.ToolTip;
				superToolTipSetupArgs.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
                var superTip = new SuperToolTip();
                superTip.Setup(superToolTipSetupArgs);
                e.ToolTipType = ToolTipType.SuperTip;
                e.SuperTip = superTip;
            }
            var toolTipInfo = e.SelectedObject as GridToolTipInfo;
            // Header icon tooltips are shown with AutoHide turned off.
            if (toolTipInfo != null && toolTipInfo.Object is OpGridColumnHeaderIcon)
            {
                e.AutoHide = false;
            }
        }

        /// <summary>
        /// Keeps the first item and replaces all other items with one item holding the text. For
        /// example, the items title, a, b become title, text. An empty tooltip just gains the text.
        /// </summary>
        public static void ChangeSuperTipBody(SuperToolTip toolTip, string text)
        {
            while (toolTip.Items.Count > 1)
            {
                toolTip.Items.RemoveAt(1);
            }
            toolTip.Items.Add(text);
        }

        public void Dispose()
        {
            if (currentEnhancer == this)
            {
                currentEnhancer = null;
                toolTipController.BeforeShow -= OnBeforeShow;
            }
            // Runs even for an enhancer that never subscribed.
            destroyToolWindow(toolTipController, true);
        }
    }
}
