namespace Optima.Common.View.WinForms.Common
{
  using System;

  /// <summary>
  /// Combination of flags for editing view mode
  /// </summary>
  [Flags]
  public enum EditInPlaceMode
  {
    /// <summary>
    /// Programmatic
    /// </summary>
    Programmatic = 0,
    
    /// <summary>
    /// Edit after single click
    /// </summary>
    SingleClick = 1,
    
    /// <summary>
    /// Edit after double click
    /// </summary>
    DoubleClick = 2,

    /// <summary>
    /// Edit after pressing enter key
    /// </summary>
    EnterKey = 4
  }
}
