using Optima.Common.Resources;

namespace Optima.Common.View.Enums
{ 
  /// <summary>
  /// Typ kategorii (koszty-przychody).
  /// </summary>
  public enum TypKategorii : int
  {
    /// <summary>
    /// Brak.
    /// </summary>
    [AttributedResourceKey(ResourceId.none)]
    Brak = 0,

    /// <summary>
    /// Koszty
    /// </summary>
    [AttributedResourceKey(ResourceId.koszty)]
    Koszty = 1,

    /// <summary>
    /// Przychody
    /// </summary>
    [AttributedResourceKey(ResourceId.przychody)]
    Przychody = 2
  }
}
