/*
 * A FlyoutPanelBeakForm that logs and swallows an ObjectDisposedException thrown while the base
 * reacts to the owner control's visibility change. Any other exception still propagates.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using log4net;

namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(false)]
    public class OpFlyoutPanelBeakForm : FlyoutPanelBeakForm
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(OpFlyoutPanelBeakForm));
        public OpFlyoutPanelBeakForm(Control owner, FlyoutPanel flyoutPanel, FlyoutPanelOptions options) : base(owner, flyoutPanel, options) { }
        
        protected override void OnOwnerControlVisibleChangedCore(Control ownerControl)
        {
            try
            {
                base.OnOwnerControlVisibleChangedCore(ownerControl);
            }
            catch (ObjectDisposedException e)
            {
                // The exception is logged with its message, and the visibility change is then
                // treated as done.
                log.Error(e.Message, e);
            }
        }
    }
}
