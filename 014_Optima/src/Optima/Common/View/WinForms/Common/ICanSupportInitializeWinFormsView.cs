/*
 * Contract for an object that takes in views needing WinForms set-up, each passed to Register as
 * an IInitializableViewWinForms.
 */
namespace Optima.Common.View.WinForms.Common
{
  using Optima.Common.View.WinForms.Components;
  using Optima.Common.View.WinForms.Controls;

  public interface ICanSupportInitializeWinFormsView
  {
    void Register(IInitializableViewWinForms view);
  }
}
