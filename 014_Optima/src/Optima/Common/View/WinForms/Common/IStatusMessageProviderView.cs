/*
 * Contract for a view exposing its OpStatusMessageProvider, the view type
 * IWinFormsInitializer.Init accepts.
 */
namespace Optima.Common.View.WinForms.Common
{
  using Optima.Common.View.WinForms.Components;

  public interface IStatusMessageProviderView
  { 
    OpStatusMessageProvider StatusMessageProvider { get; }
  }
}
