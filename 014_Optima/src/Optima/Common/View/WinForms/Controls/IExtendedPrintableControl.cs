/*
 * DevExpress printable control with hooks for before and after printing.
 */
using DevExpress.XtraPrinting;

namespace Optima.Common.View.WinForms.Controls
{
  public interface IExtendedPrintableControl : IPrintable
  {
    void OnBeforePrint();
    void OnAfterPrint();
  }
}
