namespace Optima.Common.View.WinForms.Controls
{
  using Optima.Common.View.WinForms.Settings.Additional;
  using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;

  /// <summary>
  /// List whose layout and user-defined columns can be customized, saved and refreshed.
  /// </summary>
  public interface ICustomizableListControl : IColumnChoice, IRefreshableDataControl
  {
    /// <summary>
    /// Serialized column layout; setting it applies the layout.
    /// </summary>
    string CurrentLayout { get; set; }
    string[] CurrentNonCustomizedFieldNames { get; }
    bool IsDefaultLayoutSaved { get; }

    IUserColumn[] UserColumns { get; }

    /// <summary>
    /// Enables or disables user columns. If <see cref="AddUserColumn(UserColumnInfo)"/> and 
    /// <see cref="ClearUserColumns"/> are called when this property is false, exceptions will 
    /// be thrown.
    /// </summary>
    bool UserColumnsAvailable { get; set; }

    IUserColumn AddUserColumn(UserColumnInfo columnInfo);
    /// <summary>
    /// afterDataError marks clearing done because loading data for user columns failed.
    /// </summary>
    void ClearUserColumns(bool afterDataError = false);
    /// <summary>
    /// Checks whether the customized list still fits a row-count limit.
    /// </summary>
    bool TestCustomizedRowCount();
    void RemoveUserColumn(IUserColumn column);
    void DisableUserColumnSummaries();
  }
}
