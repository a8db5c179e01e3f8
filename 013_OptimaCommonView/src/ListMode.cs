namespace Optima.Common.View
{
  /// <summary>
  /// Określa tryb listy.
  /// </summary>
  public enum ListMode
  {
    /// <summary>
    /// Lookup lets the user pick an item and return it to the caller.
    /// </summary>
    Browse = 0x01,//Przeglądanie
    Lookup = 0x02//Przeglądanie z wyborem
  }
}
