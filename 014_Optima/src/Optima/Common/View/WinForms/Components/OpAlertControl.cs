/*
 * Subclasses the DevExpress AlertControl with no added behaviour, exposing the same two
 * constructors and keeping the type out of the designer toolbox.
 */
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.ToastNotifications;
using Optima.Common.DataAccess.Logistyka.Resources;
using Optima.Common.View.WinForms.Components;

namespace Optima.Common.View.WinForms.Components {
  [System.ComponentModel.ToolboxItem(false)]
  public class OpAlertControl : AlertControl {
    public OpAlertControl() : base() {
    }

    public OpAlertControl(System.ComponentModel.IContainer container) : base(container) {
    }


  }
}
