namespace Optima.Common.View.JPK
{
  /// <summary>
  /// Rozszerzenie JPK_V7M information
  /// </summary>
  public interface IJpkXmlInfo
  {
    /// <summary>
    /// Number of XML files produced.
    /// </summary>
    int XmlFileCount { get; }
  }
}
