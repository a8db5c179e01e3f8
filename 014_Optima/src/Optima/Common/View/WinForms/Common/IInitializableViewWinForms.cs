namespace Optima.Common.View.WinForms.Common
{
  using Optima.Common.View.WinForms.Components;
  using Optima.Common.View.WinForms.Controls;

  /// <summary>
  /// View that takes part in common WinForms initialization through an IWinFormsInitializer.
  /// </summary>
  public interface IInitializableViewWinForms
  {
    /// <summary>
    /// Common initializer for WinForms Views
    /// </summary>
    void Init(IWinFormsInitializer initializer);
  }
}
