/*
 * Contract for a view that can be asked to show its double-buffer check button.
 */
namespace Optima.Common.View.WinForms.Common
{
  public interface IDoubleBufferManagerView
  {
    void ShowDoubleBufferCheckButton();
  }
}
