/*
 * Passed to IInitializableViewWinForms.Init; each Init overload sets up one part: a status-message
 * view, a control-disabling options provider or a filter panel.
 */
namespace Optima.Common.View.WinForms.Common
{
  using Optima.Common.View.WinForms.Components;
  using Optima.Common.View.WinForms.Controls;

  public interface IWinFormsInitializer
  {
    void Init(IStatusMessageProviderView view);
    void Init(OpControlDisablingOptionsProvider disablingOptionsProvider);
    void Init(OpFilterPanel filterPanel);
  }
}
