namespace Optima.Common.View.WinForms.Controls
{
  /// <summary>
  /// Delegate for cell loading.
  /// </summary>
  /// <param name="item">Cell value.</param>
  /// <returns>Formatted display value.</returns>
  public delegate string GetDisplayValueDelegate(object item);
}
