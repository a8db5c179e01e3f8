/*
 * Why a drop-down grid item was accepted: by Validation or for Other reasons.
 */
namespace Optima.Common.View.WinForms.Controls
{
  public enum DropDownGridItemAcceptationCause
  {
    Validation,
    Other
  }
}
