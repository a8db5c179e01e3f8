/*
 * Contract for a control showing error text and icon, raising InvalidValue through DevExpress's
 * InvalidValueExceptionEventHandler.
 */
using System.Drawing;

using DevExpress.XtraEditors.Controls;

namespace Optima.Common.View.WinForms.Controls
{
  public interface IErrorControl
  {
    string ErrorText { get; set; }
    Image ErrorIcon { get; set; }
    event InvalidValueExceptionEventHandler InvalidValue;
  }
}
