/*
 * Contract for a tab carrying a settable integer context id.
 */
namespace Optima.Common.View.WinForms.Controls
{
  public interface IContextualTab
    {
        int TabContextId { get; set; }
    }
}
