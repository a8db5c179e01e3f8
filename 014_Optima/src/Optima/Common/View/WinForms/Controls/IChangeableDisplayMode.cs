/*
 * Contract for a control with a settable DisplayMode and a flag for whether changing it is
 * supported.
 */
namespace Optima.Common.View.WinForms.Controls
{
  public interface IChangeableDisplayMode
  {
    bool SupportDisplayModeChange { get; set; }
    DisplayMode DisplayMode { get; set; }
  }
}
