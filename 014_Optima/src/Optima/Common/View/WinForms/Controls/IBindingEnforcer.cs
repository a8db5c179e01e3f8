namespace Optima.Common.View.WinForms.Controls
{
  using System.ComponentModel;

  /// <summary>
  /// Property names here are identifiers, so they are kept out of localization.
  /// </summary>
  [Localizable(false)]
  public interface IBindingEnforcer
  {
    // Set of property names, whose values will be included into the data source
    // object upon every data synchronization even when their binding control
    // is hidden.
    void AddEnforcedProperties(params string[] enforcedProperties);
  }
}
